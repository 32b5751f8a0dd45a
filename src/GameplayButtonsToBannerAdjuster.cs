/*
 * Moves a UI element by a fixed offset while AdAdapter reports the banner visible and back when
 * hidden, listening only while enabled.
 */
using JalvoVio;
using UnityEngine;

public class GameplayButtonsToBannerAdjuster : MonoBehaviour
{
    [SerializeField]
    RectTransform rectTransform;

    [SerializeField]
    Vector3 offsetWhenVisibleBanner;

    Vector3 defaultPosition;

    private void Awake()
    {
        // Captured once, so the offset is always added to the original position instead of piling
        // up.
        defaultPosition = rectTransform.anchoredPosition;
    }

    private void OnEnable()
    {
        Singleton<AdAdapter>.Instance.OnBannerVisible += ManagePosition;
    }


    private void OnDisable()
    {
        Singleton<AdAdapter>.Instance.OnBannerVisible -= ManagePosition;
    }

    private void ManagePosition(bool visible)
    {
        if (visible)
        {
            rectTransform.anchoredPosition = defaultPosition + offsetWhenVisibleBanner;
        }
        else
        {
            rectTransform.anchoredPosition = defaultPosition;
        }
    }
}
