/*
 * Popup that trades the required number of interstitial charges for one hint. It is hidden on
 * Awake and shown by ShowPopup.
 */
using UnityEngine;

public class InterstitialRewardPopupController : MonoBehaviour {
	[SerializeField] private GameObject holder;

	private void Awake() {
		holder.SetActive(false);
	}

	public void ShowPopup() {
		holder.SetActive(true);
	}

	public void OnClaimRewardButtonClicked() {
		// Checks the count again, so charges are spent only when there are enough. Example:
		// required 5 and held 7 leave 2 charges and add 1 hint. The popup closes either way.
		if (Singleton<PrefsDataFacade>.Instance.GetInterstitialChargesCount() >= MonetizationExperiments.InterstitialsChargesRequired) {
			Singleton<PrefsDataFacade>.Instance.AddInterstitialCharge(-MonetizationExperiments.InterstitialsChargesRequired);
			Singleton<PrefsDataFacade>.Instance.AddHints(1);
		}
		holder.SetActive(false);
	}
}
