using UnityEngine;

/// <summary>
/// Shared timing and curves of the popup background fade and content scale-in.
/// </summary>
public class PopupAnimationDB : ScriptableObject
{
    [SerializeField]
    private AnimationCurve fadeCurve;

    [SerializeField]
    private float fadeDuration;

    [SerializeField]
    private Color finalColor;

    [SerializeField]
    private AnimationCurve scaleCurve;

    [SerializeField]
    private float scaleDuration;

    [SerializeField]
    private AnimationCurve contentAlphaCurve;

    public AnimationCurve FadeCurve
    {
        get { return fadeCurve; }
    }

    public float FadeDuration
    {
        get { return fadeDuration; }
    }

    /// <summary>
    /// Background colour at the end of the fade; its alpha is the fade's target.
    /// </summary>
    public Color FinalColor
    {
        get { return finalColor; }
    }

    public AnimationCurve ScaleCurve
    {
        get { return scaleCurve; }
    }

    public float ScaleDuration
    {
        get { return scaleDuration; }
    }

    public AnimationCurve ContentAlphaCurve
    {
        get { return contentAlphaCurve; }
    }
}
