/*
 * Runs the step before an interstitial ad. TryShow either shows a popup that offers the ad or the
 * store, plays the ad directly when the pre-interstitial setting is off, or calls the caller's
 * callback at once when no ad should be shown. The banner is hidden while the popup is visible and
 * shown again when it hides. When the pre-interstitial setting is on, each closed ad adds one
 * interstitial charge, and the reward popup opens once the required number of charges is reached.
 */
using JalvoVio;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InterstitialPopupController : MonoBehaviour {
	private const float BUTTONS_DELAY = 3.0f;

	[SerializeField] private GameObject holder;

	[SerializeField] private List<Button> buttons;
	[SerializeField] private InterstitialRewardPopupController rewardPopupController;

    [SerializeField] private Text winHintWithAdsText;

	private ILevelsSceneDirector director;
	private Action onCloseCallback;
	/// <summary>
	/// After the first click, a later click takes the close path instead of requesting another ad.
	/// </summary>
	private bool wasAdButtonClicked;

	/// <summary>
	/// Start time for EnableButtonAfterDelay's three-second wait.
	/// </summary>
	private DateTime adOpenedTime = DateTime.UtcNow;

	public void Init(ILevelsSceneDirector director) {
		this.director = director;
		// Hides the popup without touching the banner.
		SetVisible(false, false);
	}

    public void OnBackFromIapStore() {
		// Closes the open popup and continues the flow once the player returns from the store with
		// no-ads bought.
		if (Singleton<PrefsDataFacade>.Instance.HasNoAds() &&  IsVisible()) {
			SetVisible(false);
			onCloseCallback();
		}
	}

	public void TryShow(Action onCloseCallback) {
		wasAdButtonClicked = false;
		EnableButtons();
		// An ad is used only if one is ready, no-ads was not bought, and a game was played this
		// session. Otherwise the callback runs at once and is not stored.
		if (Singleton<AdAdapter>.Instance.IsInterstitialReady() && !Singleton<PrefsDataFacade>.Instance.HasNoAds() && DeviceStoredData.PlayedGameInThisSession) {
			this.onCloseCallback = onCloseCallback;
			if (DBs.CommonSettingsDB.PreinterstitialEnable) {
				SetVisible(true);
				SelbeDor.Offers.PreInterstitial.Displayed.LogEvent();
			} else {
				OnAdButtonClicked();
			}
		} else {
			onCloseCallback();
		}
	}

	public void OnGoToStoreButtonClicked() {
		director.OpenInappStoreScene(IAPStorePageType.Hints);
		SelbeDor.Offers.PreInterstitial.ChosenStore.LogEvent();
	}

	public void OnAdButtonClicked() {
		if (!wasAdButtonClicked) {
			wasAdButtonClicked = true;
			adOpenedTime = DateTime.UtcNow;
			// Buttons disabled by a successful show come back once the delay has passed, so a
			// second click can close the popup.
			StartCoroutine(EnableButtonAfterDelay());
			Singleton<AdAdapter>.Instance.OnIntersistialClosed += OnInterstitialClosed;
			SelbeDor.Offers.PreInterstitial.ChosenAds.LogEvent();
			if (Singleton<AdAdapter>.Instance.ShowInterstitial()) {
				SelbeDor.Monetization.InterstitialWatched.LogEvent();
				DisableButtons();
				Singleton<SoundManager>.Instance.Mute();
			} else {
				SelbeDor.Monetization.InterstitialFailedToWatch.LogEvent();
				// When the ad cannot be shown, the handler is removed and the popup closes
				// immediately.
				Singleton<AdAdapter>.Instance.OnIntersistialClosed -= OnInterstitialClosed;
				SetVisible(false);
				onCloseCallback();
			}
		} else {
			// A second click runs the close path directly.
			OnInterstitialClosed();
		}
	}

    public void OnBgButtonClicked()
    {
        // A background click does nothing until the ad button has been clicked.
        if (wasAdButtonClicked) OnAdButtonClicked();
    }

	private void DisableButtons() {
		buttons.ForEach(x => x.interactable = false);
	}

	private void EnableButtons() {
		buttons.ForEach(x => x.interactable = true);
	}

	private void OnInterstitialClosed() {
		Singleton<AdAdapter>.Instance.OnIntersistialClosed -= OnInterstitialClosed;
		Singleton<SoundManager>.Instance.UnMute();
		SetVisible(false);
		EnableButtons();
		onCloseCallback();

		// The charge is added after the caller's callback has run.
		if (DBs.CommonSettingsDB.PreinterstitialEnable) {
			Singleton<PrefsDataFacade>.Instance.AddInterstitialCharge(1);
			if (Singleton<PrefsDataFacade>.Instance.GetInterstitialChargesCount() >= MonetizationExperiments.InterstitialsChargesRequired) {
				rewardPopupController.ShowPopup();
			}
		}
	}

	private void SetVisible(bool visible, bool affectBanners = true) {
		holder.SetActive(visible);
		// Hiding stops every coroutine on this object, including the delayed button re-enable.
		if (!visible) StopAllCoroutines();
		if (visible) {
			winHintWithAdsText.text = String.Format(LocHelper.GetString("FREE_HINT_FOR_ADS"), MonetizationExperiments.InterstitialsChargesRequired);
		}
		if(affectBanners) {
			if (visible) {
				Singleton<AdAdapter>.Instance.HideBanner();
			} else {
				Singleton<AdAdapter>.Instance.ShowBanner();
			}
		}
	}

	private bool IsVisible() {
		return holder.activeInHierarchy;
	}

	private IEnumerator EnableButtonAfterDelay() {
		while (true) {
			yield return null;
			// Checked once per frame, so with a delay of 3.0 the buttons return on the first frame
			// more than 3 seconds after the ad was opened.
			if ((DateTime.UtcNow - adOpenedTime).TotalSeconds > BUTTONS_DELAY) {
				EnableButtons();
				break;
			}
		}
	}
}
