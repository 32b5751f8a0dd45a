/*
 * Shrinks a UI Shadow's offset toward 30% as the press phase rises and shifts the shadowed graphic
 * by half the lost offset. A distance of (4,-4) at phase 1 becomes (1.2,-1.2), and the graphic
 * moves by (1.4,-1.4).
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonPressedStateAnimator_ShadowMove : ButtonPressedStateAnimator
{
    [SerializeField]
    Shadow bgWithShadow;

    Vector2 defaultDistance;

    Vector2 bgStartPos;
    Vector2 animStartDistance;

    void Start()
    {
        bgStartPos = bgWithShadow.transform.localPosition;
        defaultDistance = bgWithShadow.effectDistance;
        // Starts disabled, so no phase updates run until the first press or release re-enables it.
        enabled = false;
    }

    protected override void SetState(float phase)
    {

        Vector2 newDistance = Vector2.Lerp(defaultDistance, defaultDistance * 0.3f, phase);

        Vector2 difference = defaultDistance - newDistance;
        difference *= 0.5f;

        bgWithShadow.effectDistance = newDistance;
        bgWithShadow.transform.localPosition = bgStartPos + difference;
    }
}
