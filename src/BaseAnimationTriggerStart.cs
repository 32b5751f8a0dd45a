using System.Collections;
using UnityEngine;

/// <summary>
/// Component : use it only to call animation on start
/// should be added manually or automatically depend on concrete scenario
/// </summary>
public class BaseAnimationTriggerStart : MonoBehaviour
{
    [SerializeField]
    float delay = 0f;

    void Start()
    {
        // With zero delay the animation starts in Start itself, without waiting for a coroutine
        // frame.
        if (Mathf.Approximately(delay, 0))
        {
            StartAnimation();
        }
        else
        {
            StartCoroutine(StartAnimationWithDelay(delay));
        }
    }

    IEnumerator StartAnimationWithDelay(float animationDelay)
    {
        yield return new WaitForSeconds(animationDelay);
        StartAnimation();
    }

    private void StartAnimation()
    {
        // Starts only the first BaseAnimation on this object, and does nothing when there is none.
        BaseAnimation anim = GetComponent<BaseAnimation>();
        if (anim != null)
        {
            anim.StartAnimation();
        }
    }
}
