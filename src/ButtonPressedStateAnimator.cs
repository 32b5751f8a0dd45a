/*
 * Drives a press phase from 0 to 1. OnPress and OnRelease set the direction and re-enable the
 * component. Update moves the phase toward 1 over PressTime or toward 0 over ReleaseTime, snaps it
 * at either end and disables itself there. Subclasses render the phase in SetState.
 */
using UnityEngine;

public interface IButtonStateAnimator
{
    void OnPress();
    void OnRelease();
}

public abstract class ButtonPressedStateAnimator : MonoBehaviour, IButtonStateAnimator
{
    bool isPressed;
    float phase;

    public void OnPress()
    {
        isPressed = true;
        enabled = true;
    }

    public void OnRelease()
    {
        isPressed = false;
        enabled = true;
    }

    void Update()
    {
        if (isPressed)
        {
            // With a PressTime of 0.1 at 60 fps, each frame adds about 0.167, reaching 1 in
            // roughly 6 frames.
            phase += Time.deltaTime / DBs.ButtonStatesDB.PressTime;
        }
        else
        {
            phase -= Time.deltaTime / DBs.ButtonStatesDB.ReleaseTime;
        }

        // Within 0.001 of an end, or past it, the phase snaps to that end; the final SetState call
        // still runs with the snapped value.
        if (Mathf.Abs(phase - 1) < 0.001f || phase > 1)
        {
            enabled = false;
            phase = 1;
        }

        if (Mathf.Abs(phase) < 0.001f || phase < 0)
        {
            enabled = false;
            phase = 0;
        }

        SetState(phase);
    }

    protected virtual void SetState(float phase) {}

}
