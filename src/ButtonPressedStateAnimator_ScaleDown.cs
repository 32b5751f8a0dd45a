/*
 * Scales the target from its start scale at phase 0 down to minPressScale times that scale at
 * phase 1. At phase 0.5 with 0.85, the factor is 0.925.
 */
using UnityEngine;

public class ButtonPressedStateAnimator_ScaleDown : ButtonPressedStateAnimator
{
    [SerializeField]
    Transform objectToScale;

    Vector3 startScale;

    [SerializeField]
    private float minPressScale = 0.85f;

    void Start()
    {
        startScale = objectToScale.localScale;
    }

    protected override void SetState(float phase)
    {
        float factor = Mathf.Lerp(1, minPressScale, phase);
        objectToScale.localScale = startScale * factor;
    }
}
