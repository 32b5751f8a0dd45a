/*
 * Stores button press animation tuning as inspector values, namely press and release durations, a
 * press curve and a minimum press scale, and exposes them unchanged through read-only properties.
 */
using UnityEngine;

public class ButtonStatesDB : ScriptableObject
{
    [SerializeField]
    private float pressTime;

    [SerializeField]
    private float releaseTime;

    [SerializeField]
    private AnimationCurve pressCurve;

    [SerializeField]
    private float minPressScale;

    public float PressTime
    {
        get { return pressTime; }
    }

    public float ReleaseTime
    {
        get { return releaseTime; }
    }

    public AnimationCurve PressCurve
    {
        // Returns the asset's own curve object, so changing its keys changes the shared asset.
        get { return pressCurve; }
    }

    public float MinPressScale
    {
        get { return minPressScale; }
    }
}
