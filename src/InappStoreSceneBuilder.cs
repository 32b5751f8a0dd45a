/*
 * Init starts building the store a frame later, initializes the fuel indicator with null, and
 * subscribes to purchases so each bought product forces a grid relayout. OnDestroy removes that
 * subscription.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InappStoreSceneBuilder : MonoBehaviour {
	[SerializeField] private GridLayoutGroup gridLayout;
	[SerializeField] private TV_HintsOffer hintsOffer;
	[SerializeField] private GUI_FuelIndicator fuelIndicator;

	public void Init(bool showVideoHints) {
		StartCoroutine(BuildStore(showVideoHints));
		fuelIndicator.Init(null);
		Singleton<PrefsDataFacade>.Instance.OnIAPProductBought += OnIAPBought;
	}

	private void OnDestroy() {
		Singleton<PrefsDataFacade>.Instance.OnIAPProductBought -= OnIAPBought;
	}

	private void OnIAPBought(IAPProduct product) {
		Refresh();
	}

	public void Refresh() {
		// Disabling and re-enabling the GridLayoutGroup makes it lay out its children again.
		gridLayout.enabled = false;
		gridLayout.enabled = true;
	}

	private IEnumerator BuildStore(bool showVideoHints) {
		// Waits one frame before the hints offer is set up and the grid is refreshed.
		yield return null;

		if (!PlatformRecognition.IsTV) {
			hintsOffer.Init();
		}

		Refresh();
	}
}
