/*
 * Sets only the alpha of the sprite's color, keeping its RGB, from the curve at each phase
 * BaseAnimation passes to Calculate.
 */
using UnityEngine;

/// <summary>
/// Fades a SpriteRenderer's alpha along alphaCurve, scaled by maxAlpha (sibling of
/// ImageAlphaAnimation and CanvasGroupAlphaAnimation).
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class SpriteRendererAlphaAnimation : BaseAnimation
{
    [SerializeField]
    AnimationCurve alphaCurve;

    [SerializeField]
    float maxAlpha = 1f;

    SpriteRenderer spriteRenderer;

    protected override void Init()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Applies the curve's start value at once, so the sprite shows its phase-0 alpha before
        // the animation runs.
        Calculate(0);
    }

    protected override void Calculate(float phase)
    {
        SetAlpha(alphaCurve.Evaluate(phase) * maxAlpha);
    }

    protected override void Restart()
    {
        base.Restart();
        Calculate(0);
    }

    void SetAlpha(float value)
    {
        Color color = spriteRenderer.color;
        color.a = value;
        spriteRenderer.color = color;
    }
}
