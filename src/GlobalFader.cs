using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the screen out, runs the middle action while it is covered (the scene switch), then
/// fades back in. Uses unscaled time, so a changed timeScale does not change the fade.
/// </summary>
public class GlobalFader : Singleton<GlobalFader>
{
    [SerializeField]
    private CanvasGroup fadeGroup;

    [SerializeField]
    private float fadeDuration = 0.3f;

    public bool Fading { get; private set; }

    /// <summary>
    /// before runs at once, middle when the screen is covered, after when it is clear again.
    /// </summary>
    public void Fade(Action before, Action middle, Action after)
    {
        Fading = true;
        if (before != null)
        {
            before();
        }
        StartCoroutine(FadeCor(middle, after));
    }

    private IEnumerator FadeCor(Action middle, Action after)
    {
        for (float time = 0f; time < fadeDuration; time += Time.unscaledDeltaTime)
        {
            SetAlpha(time / fadeDuration);
            yield return null;
        }
        SetAlpha(1f);

        if (middle != null)
        {
            middle();
        }

        for (float time = 0f; time < fadeDuration; time += Time.unscaledDeltaTime)
        {
            SetAlpha(1f - time / fadeDuration);
            yield return null;
        }
        SetAlpha(0f);

        Fading = false;
        if (after != null)
        {
            after();
        }
    }

    private void SetAlpha(float alpha)
    {
        if (fadeGroup != null)
        {
            fadeGroup.alpha = alpha;
        }
    }
}
