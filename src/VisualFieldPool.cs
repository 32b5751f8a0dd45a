/*
 * Hands out VisualField instances from one serialized prefab through PoolingObject.Take, with this
 * pool's own free stack.
 */
using System.Collections.Generic;
using UnityEngine;

public class VisualFieldPool : MonoBehaviour
{
    [SerializeField]
    private VisualField prefab;

    private readonly Stack<VisualField> freeObjects = new Stack<VisualField>();

    public VisualField GetObject()
    {
        return PoolingObject<VisualField>.Take(prefab, freeObjects, transform);
    }
}
