/*
 * Shows the gallery background and plays its enter animation or jumps to its end, and plays the
 * exit animation on leave.
 */
using UnityEngine;

public class GalleryBGAnimation : MonoBehaviour
{
    [SerializeField]
    SpriteRenderer galleryBG;

    [SerializeField]
    BaseAnimation galleryBgEnterAnimation;

    [SerializeField]
    BaseAnimation galleryBgExitAnimation;

    public void OnEnter(bool animation)
    {
        BundleColorsInfo colors = DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors();

        galleryBG.gameObject.SetActive(true);
        if (animation)
        {
            galleryBgEnterAnimation.StartAnimation(null);
        }
        else
        {
            // SkipToEnd shows the final frame at once but still fires the start and end callbacks.
            galleryBgEnterAnimation.SkipToEnd();
        }
    }

    public void OnExit()
    {
        galleryBgExitAnimation.StartAnimation(null);
    }
}
