/// <summary>
/// Sorting order for the next painted field or trace.
/// </summary>
public interface LayerProvider
{
    int CurrentLayer { get; }
}
