using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A component reused through a pool. ReturnToPool hides it and gives it back to the pool it was
/// taken from with Take; an object that did not come from a pool is only hidden.
/// </summary>
public class PoolingObject<T> : MonoBehaviour where T : PoolingObject<T>
{
    private Stack<T> pool;
    private Transform poolHolder;
    private bool inPool;

    /// <summary>
    /// A free object of the pool, or a new copy of prefab under holder when none is free. The
    /// object is active when returned.
    /// </summary>
    public static T Take(T prefab, Stack<T> pool, Transform holder)
    {
        T obj = null;
        // Objects destroyed while pooled (scene unload) are skipped.
        while (obj == null && pool.Count > 0)
        {
            obj = pool.Pop();
        }
        if (obj == null)
        {
            obj = Instantiate(prefab, holder);
        }

        obj.pool = pool;
        obj.poolHolder = holder;
        obj.inPool = false;
        obj.gameObject.SetActive(true);
        return obj;
    }

    /// <summary>
    /// A second call before the object is taken again does nothing, so it is never pooled twice.
    /// </summary>
    public void ReturnToPool()
    {
        if (inPool)
        {
            return;
        }

        BeforeReturnToPool();
        gameObject.SetActive(false);

        if (pool != null)
        {
            inPool = true;
            transform.SetParent(poolHolder);
            pool.Push((T)this);
        }
    }

    protected virtual void BeforeReturnToPool()
    {
    }
}
