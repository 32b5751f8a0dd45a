/// <summary>
/// Counts the sorting layer for painted fields: each entered field raises it, each undone field
/// lowers it, so the newest paint is drawn on top.
/// </summary>
public class MapLayersController : LayerProvider
{
    private readonly int startLayer;

    public int CurrentLayer { get; private set; }

    public MapLayersController(int startLayer)
    {
        this.startLayer = startLayer;
        CurrentLayer = startLayer;
    }

    public void IncrementLayer()
    {
        CurrentLayer++;
    }

    public void DecrementLayer()
    {
        CurrentLayer--;
    }

    public void Reset()
    {
        CurrentLayer = startLayer;
    }
}
