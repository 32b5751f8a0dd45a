/// <summary>
/// Receives swipe directions, with a settable flag for whether input is enabled.
/// </summary>
public interface SwipeListener
{
    bool InputEnable { get; set; }

    void OnSwipe(SwipeDirection swipeDirection);
}
