/*
 * One pooled page dot: SetState toggles its active highlight, and SetType colours it for an
 * unlocked or locked pack.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollDot : PoolingObject<ScrollDot>
{
    [SerializeField] Image dot;
    [SerializeField] GameObject activeObject;

    [SerializeField] Color unclokedPackColor;
    [SerializeField] Color lockedPackColor;

    public void SetState(bool active)
    {
        activeObject.SetActive(active);
    }

    public void SetType(bool unlocked)
    {
        dot.color = unlocked ? unclokedPackColor : lockedPackColor;
    }
}
