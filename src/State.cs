/// <summary>
/// State of a level field; Empty is what Field.Init sets.
/// </summary>
public enum State
{
    Empty,
    Path,
    Visited,
    Start
}
