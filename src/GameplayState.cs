/// <summary>
/// The three outcomes of play: Normal while playing, Lose, or Won.
/// </summary>
public enum GameplayState
{
    Normal,
    Lose,
    Won
}
