/*
 * A UI Button that forwards pointer down and up to an IButtonStateAnimator found on the same
 * GameObject at Awake, so press animations follow the pointer. Without one it behaves as a plain
 * Button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonWithPressedState : Button
{
    private IButtonStateAnimator stateAnimator;

    protected override void Awake()
    {
        base.Awake();
        stateAnimator = GetComponent<IButtonStateAnimator>();
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (stateAnimator != null)
        {
            stateAnimator.OnPress();
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (stateAnimator != null)
        {
            stateAnimator.OnRelease();
        }
    }
}
