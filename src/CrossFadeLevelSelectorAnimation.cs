/*
 * Switches the gallery background in and out by activating its renderer and starting the matching
 * enter or exit animation with no listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossFadeLevelSelectorAnimation : MonoBehaviour
{
    [SerializeField]
    SpriteRenderer galleryBG;

    [SerializeField]
    Image galleryBG2;

    [SerializeField]
    BaseAnimation galleryBgEnterAnimation;

    [SerializeField]
    BaseAnimation galleryBgExitAnimation;

    [SerializeField]
    BaseAnimation galleryBg2EnterAnimation;

    [SerializeField]
    BaseAnimation galleryBg2ExitAnimation;

    public void OnEnter()
    {
        BundleColorsInfo colors = DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors();

        galleryBG.gameObject.SetActive(true);
        galleryBgEnterAnimation.StartAnimation(null);
    }

    public void OnExit()
    {
        // The exit path also activates galleryBG so the exit animation can be seen. StartAnimation
        // does nothing if that animation is already running.
        galleryBG.gameObject.SetActive(true);
        galleryBgExitAnimation.StartAnimation(null);
    }
}
