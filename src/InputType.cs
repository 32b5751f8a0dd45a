/// <summary>
/// The three input modes: Swipe, LinkinkDots and ClickingDots.
/// </summary>
public enum InputType
{
    Swipe,
    LinkinkDots,
    ClickingDots
}
