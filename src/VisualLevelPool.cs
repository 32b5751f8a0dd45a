/*
 * Hands out VisualLevel instances from one serialized prefab through PoolingObject.Take, with this
 * pool's own free stack.
 */
using System.Collections.Generic;
using UnityEngine;

public class VisualLevelPool : MonoBehaviour
{
    [SerializeField]
    private VisualLevel prefab;

    private readonly Stack<VisualLevel> freeObjects = new Stack<VisualLevel>();

    public VisualLevel GetObject()
    {
        return PoolingObject<VisualLevel>.Take(prefab, freeObjects, transform);
    }
}
