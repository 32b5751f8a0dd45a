/*
 * Runs Unity Ads full-screen ads for one placement and reports their lifecycle to analytics.
 * InitSdk stores the placement and arms reportFetchedEvent. Update then polls the placement state
 * each frame, logging state changes and one Fetched event once the ad is ready, which disarms
 * reporting. ShowFullscreenAd shows the placement with HandleShowResult as its callback; that
 * callback logs the outcome, notifies AdAdapter through SendMessage on the shared GameObject and
 * re-arms reporting half a second later. The banner members do nothing, and IsBannerLoaded returns
 * false.
 */
using static SelbeDor.MediationTest;
using UnityEngine;
using UnityEngine.Advertisements;
namespace JalvoVio.Internal.Ads
{
	public class UnityAdsObject : MonoBehaviour, IAdEvents
	{
		bool reportFetchedEvent = false;
		/// <summary>
		/// Starts at Waiting and is never reset, so after re-arming, a state is logged only if it
		/// differs from the last logged one.
		/// </summary>
		PlacementState lastPlacementState = PlacementState.Waiting;
		string placementId;

		/// <summary>
		/// Placement state changes to a state other than Waiting are logged while a fetch is
		/// pending.
		/// </summary>
		void Update() {
			// Waiting is never logged or stored; any other state is logged once, when it first
			// differs from the last logged state, and only while reporting is armed.
			if (lastPlacementState != Advertisement.GetPlacementState(placementId) && Advertisement.GetPlacementState(placementId) != PlacementState.Waiting && reportFetchedEvent) {
				lastPlacementState = Advertisement.GetPlacementState(placementId);

				if (Advertisement.GetPlacementState(placementId) == PlacementState.Disabled) {
					UnityAds_Interstitial.Placement_Disabled.LogEvent();
				} else if (Advertisement.GetPlacementState(placementId) == PlacementState.NoFill) {
					UnityAds_Interstitial.Placement_NoFill.LogEvent();
				} else if (Advertisement.GetPlacementState(placementId) == PlacementState.NotAvailable) {
					UnityAds_Interstitial.Placement_NotAvailable.LogEvent();
				} else if (Advertisement.GetPlacementState(placementId) == PlacementState.Ready) {
					UnityAds_Interstitial.Placement_Ready.LogEvent();
				}
			}
			// Once the placement is ready, Fetched is logged once and all reporting stops until
			// AfterCloseAd re-arms it.
			if (reportFetchedEvent && IsFullScreenAdLoaded()) {
				reportFetchedEvent = false;
				UnityAds_Interstitial.Fetched.LogEvent();
			}
		}

		/// <summary>
		/// id and bannerId are ignored; only the placement is kept for the show and readiness
		/// calls.
		/// </summary>
		public void InitSdk(string id, string bannerId, string placementId = null) {
			UnityAds_Interstitial.Initialized.LogEvent();
			this.placementId = placementId;
			reportFetchedEvent = true;
		}

		public bool IsFullScreenAdLoaded() {
			return Advertisement.IsReady(placementId);
		}

		public void ShowFullscreenAd() {
			UnityAds_Interstitial.ShowAd.LogEvent();
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show(placementId, options);
		}

		public void RequestInterstitial() {
		}


		void HandleShowResult(ShowResult result) {
			if (result == ShowResult.Finished) {
				UnityAds_Interstitial.ShowAdFinished.LogEvent();
				Debug.Log("Video completed - Offer a reward to the player");

			} else if (result == ShowResult.Skipped) {
				UnityAds_Interstitial.ShowAdSkipped.LogEvent();
				Debug.LogWarning("Video was skipped - Do NOT reward the player");

			} else if (result == ShowResult.Failed) {
				UnityAds_Interstitial.ShowAdFailed.LogEvent();
				Debug.LogError("Video failed to show");
			}
			UnityAds_Interstitial.Closed.LogEvent();
			// Looks up AdsClosedCallback by method name on the components of this GameObject,
			// which is where AdAdapter adds this component.
			SendMessage("AdsClosedCallback");

			// Re-arms reporting after 0.5 s through Invoke by name, so the next time the placement
			// becomes ready a new Fetched event is logged.
			Invoke("AfterCloseAd", 0.5f);
		}

		void AfterCloseAd() {
			reportFetchedEvent = true;
		}

		public bool IsBannerLoaded() {
			return false;
		}

		public void ShowBannerAd() {
		}

		public void HideBannerAd() {
		}

		public void RequestBanner() {
		}

		public void ApplicationQuitRequest() {
		}
	}
}
