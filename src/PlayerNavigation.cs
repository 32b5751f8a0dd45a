/// <summary>
/// Settable input flag plus a move request taking a SwipeDirection.
/// </summary>
public interface PlayerNavigation
{
    bool InputEnable { get; set; }

    void PerformMove(SwipeDirection direction);
}
