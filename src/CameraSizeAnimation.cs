/*
 * Animates an orthographic camera's size from one value to another along moveCurve. Code can
 * retarget the values through From and To.
 */
using UnityEngine;

public class CameraSizeAnimation : BaseAnimation
{
    [SerializeField]
    Camera targetCamera;

    [SerializeField]
    AnimationCurve moveCurve;

    [SerializeField]
    float from;

    [SerializeField]
    float to;

    public float From {
        get { return from; }
        set { from = value; }
    }

    public float To {
        get { return to; }
        set { to = value; }
    }

    protected override void Calculate(float phase)
    {
        // Lerp clamps the curve output to [0,1]. For example, a curve value of 0.5 with from 5 and
        // to 7 gives size 6.
        targetCamera.orthographicSize = Mathf.Lerp(from, to, moveCurve.Evaluate(phase));
    }
}
