/*
 * Moves the transform, in local or world space, along up to three per-axis curves driven by phase.
 * x and y curve values are fractions of the screen size.
 */
using UnityEngine;

public class CanvasPositionAnimation : BaseAnimation
{
    [SerializeField]
    bool xAnimation;
    [SerializeField]
    bool yAnimation;
    [SerializeField]
    bool zAnimation;

    [SerializeField]
    AnimationCurve xPosition;
    [SerializeField]
    AnimationCurve yPosition;
    [SerializeField]
    AnimationCurve zPosition;

    [SerializeField]
    bool useLocalPosition;

    protected override void Calculate(float phase)
    {
        Vector3 newPosition;
        if (useLocalPosition)
        {
            newPosition = transform.localPosition;  
        }
        else
        {
            newPosition = transform.position;   
        }

        if (xAnimation)
        {
            // x and y are in screen pixels: 0.5 on a 1920-wide screen puts x at 960. z is used as
            // the curve gives it. Axes not selected keep their current value.
            newPosition.x = xPosition.Evaluate(phase) * Screen.width;
        }
        if(yAnimation)
        {
            newPosition.y = yPosition.Evaluate(phase) * Screen.height;
        }
        if(zAnimation)
        {
            newPosition.z = zPosition.Evaluate(phase);
        }

        if (useLocalPosition)
        {
            transform.localPosition = newPosition;    
        }
        else
        {
            transform.position = newPosition;
        }
    }
}
