using UnityEngine;

/// <summary>
/// Draws the trails between the fields the player (or a resolved picture) passes through.
/// </summary>
public class TraceGenerator : MonoBehaviour
{
    private MapLayersController mapLayersController;

    public void Init(MapLayersController mapLayersController)
    {
        this.mapLayersController = mapLayersController;
    }

    public void Restart()
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// The trail belongs to the from field (VisualField.SetTrace); undo erases it there.
    /// </summary>
    public void Trace(VisualField from, VisualField to, bool useAnimation)
    {
        throw new System.NotImplementedException();
    }
}
