/*
 * Deactivates its GameObject when the BaseAnimation on the same object reports its end.
 */
using UnityEngine;

[RequireComponent(typeof(BaseAnimation))]
public class DeactivateOnAnimatonEnd : MonoBehaviour
{
    void Start()
    {
        BaseAnimation animation = GetComponent<BaseAnimation>();
        animation.OnAnimationEnd += Deactivate;
    }

    void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
