using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws the trails between the fields the player (or a resolved picture) passes through.
/// </summary>
public class TraceGenerator : MonoBehaviour
{
    [SerializeField]
    private Trace tracePrefab;

    private readonly Stack<Trace> freeTraces = new Stack<Trace>();

    private MapLayersController mapLayersController;

    public void Init(MapLayersController mapLayersController)
    {
        this.mapLayersController = mapLayersController;
    }

    /// <summary>
    /// Trails belong to their fields and return to the pool with them (VisualField.Remove), so a
    /// new or restarted level holds none here.
    /// </summary>
    public void Restart()
    {
    }

    /// <summary>
    /// The trail belongs to the from field (VisualField.SetTrace); undo erases it there. It is drawn
    /// under the newest painted field.
    /// </summary>
    public void Trace(VisualField from, VisualField to, bool useAnimation)
    {
        Trace trace = PoolingObject<Trace>.Take(tracePrefab, freeTraces, transform);
        trace.transform.SetParent(from.transform.parent);
        foreach (SpriteRenderer renderer in trace.GetComponentsInChildren<SpriteRenderer>())
        {
            renderer.sortingOrder = mapLayersController.CurrentLayer;
        }
        trace.Draw(from, to, useAnimation);
        from.SetTrace(trace);
    }
}
