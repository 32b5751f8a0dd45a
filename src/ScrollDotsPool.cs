/*
 * Hands out ScrollDot instances from one serialized prefab through PoolingObject.Take, with this
 * pool's own free stack.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollDotsPool : MonoBehaviour
{
    [SerializeField]
    private ScrollDot prefab;

    private readonly Stack<ScrollDot> freeObjects = new Stack<ScrollDot>();

    public ScrollDot GetObject()
    {
        return PoolingObject<ScrollDot>.Take(prefab, freeObjects, transform);
    }
}
