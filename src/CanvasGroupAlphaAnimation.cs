using UnityEngine;

/// <summary>
/// Component :
/// can be used in any script
/// should be added manually or automatically depend on concrete scenario
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class CanvasGroupAlphaAnimation : BaseAnimation
{
    [SerializeField]
    AnimationCurve alphaCurve;

    [SerializeField]
    float maxAlpha = 1f;

    CanvasGroup canvasGroup;

    /// <summary>
    /// Cached here because Restart calls Init before its first Calculate, and Calculate needs the
    /// group.
    /// </summary>
    protected override void Init()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        Calculate(0);
    }

    #region implementation

    protected override void Calculate(float phase)
    {
        // For example, a curve value of 0.5 with maxAlpha 0.8 gives alpha 0.4.
        SetAlpha(alphaCurve.Evaluate(phase) * maxAlpha);
    }

    protected override void Restart()
    {
        base.Restart();
        // Overwrites the value Restart applied, so even a randomized phase shows the curve's start
        // value until the next update.
        Calculate(0);
    }

    void SetAlpha(float value)
    {
        canvasGroup.alpha = value;
    }

    #endregion
}
