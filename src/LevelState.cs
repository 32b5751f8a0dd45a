/// <summary>
/// The states a level can be in: Lock, Available and Unclocked.
/// </summary>
public enum LevelState
{
    Lock,
    Available,
    Unclocked
}
