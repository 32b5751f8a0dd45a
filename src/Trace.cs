using UnityEngine;

/// <summary>
/// The trail drawn between two fields of the player's path (TraceGenerator), kept by the field it
/// starts from.
/// </summary>
public class Trace : PoolingObject<Trace>
{
    [SerializeField]
    private DistanceDependCutOffAnimation cutOffAnimation;

    private VisualField from;
    private VisualField to;

    /// <summary>
    /// The trail lies between the two fields; with animation it grows from the first one.
    /// </summary>
    public void Draw(VisualField from, VisualField to, bool useAnimation)
    {
        this.from = from;
        this.to = to;
        cutOffAnimation.Init();
        if (useAnimation)
        {
            cutOffAnimation.Move(from, to, false, null);
        }
        else
        {
            transform.position = (from.transform.position + to.transform.position) / 2 + Vector3.up * 2f;
            transform.forward = (to.transform.position - from.transform.position).normalized;
        }
    }

    /// <summary>
    /// With animation the trail shrinks back to its first field and then returns to the pool.
    /// </summary>
    public void Erase(bool useAnimation)
    {
        if (useAnimation && gameObject.activeInHierarchy)
        {
            cutOffAnimation.Move(from, to, true, ReturnToPool);
        }
        else
        {
            ReturnToPool();
        }
    }

    protected override void BeforeReturnToPool()
    {
        cutOffAnimation.Restart();
    }
}
