/*
 * Fades the back button's background between the colors used on the bundle, gameplay and gallery
 * screens. OnEnterToBundle must run first, because it caches the bundle colors that AnimToGallery
 * and AnimToLevelSelector read. Each new fade stops any fade still running and starts from the
 * color the button shows at that moment.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BackButtonColorController : MonoBehaviour
{
    [SerializeField]
    private Image backButtonBG;

    [SerializeField]
    private float duration;

    [SerializeField]
    private AnimationCurve animationCurve;

    private Coroutine changeColorCor;
    private BundleColorsInfo currentBundleColors;

    public virtual void OnEnterToBundle()
    {
        currentBundleColors = DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors();
        backButtonBG.color = currentBundleColors.BackArrowInGalleryBGColor;
    }

    public virtual void AnimToGameplay()
    {
        StartColorChangingTo(DBs.CommonSettingsDB.BackArrowInGameplayBGColor);
    }

    public virtual void AnimToGallery()
    {
        StartColorChangingTo(currentBundleColors.BackArrowOnShadowBGColor);
    }

    public virtual void AnimToLevelSelector()
    {
        StartColorChangingTo(currentBundleColors.BackArrowInGalleryBGColor);
    }

    private void StartColorChangingTo(Color to)
    {
        if (changeColorCor != null)
        {
            StopCoroutine(changeColorCor);
        }

        changeColorCor = StartCoroutine(ChangeColorCor(to));
    }

    private IEnumerator ChangeColorCor(Color to)
    {
        Color from = backButtonBG.color;
        float phase = 0;
        while (phase < 1)
        {
            // With a duration of 0.5 and a 0.02 s frame, phase rises by 0.04 per frame. Color.Lerp
            // clamps phase at 1, so an overshoot on the last frame still lands exactly on the
            // target color.
            phase += Time.deltaTime/duration;
            backButtonBG.color = Color.Lerp(from, to, phase);
            yield return null;
        }

        changeColorCor = null;
    }
}
