/*
 * Maps a scroll's element count to a scroll force by linear interpolation between two Inspector
 * entries.
 */
using UnityEngine;

public class ScrollForceProvider_TV : MonoBehaviour
{
    [System.Serializable]
    class ScrollForceEntry
    {
        public int force;
        public int elementsInScroll;
    }

    [SerializeField] ScrollForceEntry min;
    [SerializeField] ScrollForceEntry max;

    /// <summary>
    /// Both steps clamp, so counts outside the range give the end forces. For example, with min (5
    /// elements, force 10) and max (25 elements, force 30), 15 elements give 20 and 40 give 30.
    /// </summary>
    public float GetForce(int scrollElements)
    {
        float t = Mathf.InverseLerp(min.elementsInScroll, max.elementsInScroll, scrollElements);
        return Mathf.Lerp(min.force, max.force, t);
    }
}
