/*
 * On enable, shows the icon only while interstitial or banner ads are active.
 */
using UnityEngine;

public class GUI_NoAdsIcon : MonoBehaviour {
    [SerializeField]
    GameObject icon;

    void OnEnable() {
        icon.SetActive(MonetizationExperiments.InterstitialsActive || MonetizationExperiments.BannersActive);
    }
}
