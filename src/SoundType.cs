/// <summary>
/// The game's sound effects; an animation names one through SoundTriggeredByAnimation.
/// </summary>
public enum SoundType
{
    ButtonClick,
    Move,
    MoveWrongDirection,
    Undo,
    LevelEntered,
    LevelCompleted,
    RefreshSpinning,
    BuildingField,
    Confetti,
    NextLevelButtonClicked,
    PopupShow,
    PopupHide,
    ScrollSwipe,
    ScrollTick
}
