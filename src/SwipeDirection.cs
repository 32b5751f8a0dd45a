/// <summary>
/// None is first so an unset direction (the default value) means no move yet.
/// </summary>
public enum SwipeDirection
{
    None,
    Left,
    Right,
    Up,
    Down
}
