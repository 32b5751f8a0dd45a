/*
 * Runs Unity Ads rewarded video for one placement, reports its lifecycle to analytics and passes
 * the viewing outcome to the caller. InitializeAndRequest stores the placement and arms
 * reportFetchedEvent. Update polls the placement state each frame, logging state changes and one
 * Loaded event, which disarms reporting. ShowRewardAd keeps the caller's callback and shows the
 * placement. HandleShowResult then reports whether the reward was earned and re-arms reporting
 * half a second after the ad closes.
 */
using System;
using static SelbeDor.MediationTest;
using UnityEngine;
using UnityEngine.Advertisements;
namespace JalvoVio.Internal.Ads
{
	public class UnityAdsRewardAd : MonoBehaviour, IRewardAd
	{
		bool reportFetchedEvent = false;
		PlacementState lastPlacementState = PlacementState.Waiting;
		string placementId;

		/// <summary>
		/// Only one callback is held: each ShowRewardAd replaces it, and HandleShowResult invokes
		/// it with the outcome.
		/// </summary>
		Action<bool> onFinishCallback;

		void Update() {
			if (lastPlacementState != Advertisement.GetPlacementState(placementId) && Advertisement.GetPlacementState(placementId) != PlacementState.Waiting && reportFetchedEvent) {
				lastPlacementState = Advertisement.GetPlacementState(placementId);

				if (Advertisement.GetPlacementState(placementId) == PlacementState.Disabled) {
					UnityAds_Rewarded.Placement_Disabled.LogEvent();
				} else if (Advertisement.GetPlacementState(placementId) == PlacementState.NoFill) {
					UnityAds_Rewarded.Placement_NoFill.LogEvent();
				} else if (Advertisement.GetPlacementState(placementId) == PlacementState.NotAvailable) {
					UnityAds_Rewarded.Placement_NotAvailable.LogEvent();
				} else if (Advertisement.GetPlacementState(placementId) == PlacementState.Ready) {
					UnityAds_Rewarded.Placement_Ready.LogEvent();
				}
			}
			// Loaded is logged once per arming, after which state logging also stops until
			// AfterCloseAd.
			if (reportFetchedEvent && IsReady) {
				reportFetchedEvent = false;
				UnityAds_Rewarded.Loaded.LogEvent();
			}
		}

		public bool IsReady { get { return Advertisement.IsReady(placementId); } }
		
		/// <summary>
		/// id is ignored; the placement given here is what IsReady and ShowRewardAd use.
		/// </summary>
		public void InitializeAndRequest(string id, string placementId = null) {
			UnityAds_Rewarded.Initialized.LogEvent();
			this.placementId = placementId;
			reportFetchedEvent = true;
		}
        
		public void ShowRewardAd(Action<bool> onFinishCallback) {
			// Each rewarded event carries 1 or 0, depending on whether NetworkChecker reports an
			// internet connection.
			UnityAds_Rewarded.ShowVideo.LogEvent(NetworkChecker.Instance.p_isConnectedToInternet ? 1 : 0);
			this.onFinishCallback = onFinishCallback;
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show(placementId, options);
		}

		void HandleShowResult(ShowResult result) {
			if (result == ShowResult.Finished) {
				UnityAds_Rewarded.ShowFinished.LogEvent(NetworkChecker.Instance.p_isConnectedToInternet ? 1 : 0);
				// Finished is the only outcome that passes true; Skipped and Failed pass false.
				onFinishCallback(true);
				Debug.Log("Video completed - Offer a reward to the player");

			} else if (result == ShowResult.Skipped) {
				UnityAds_Rewarded.ShowSkipped.LogEvent(NetworkChecker.Instance.p_isConnectedToInternet ? 1 : 0);
				onFinishCallback(false);
				Debug.LogWarning("Video was skipped - Do NOT reward the player");
				
			} else if (result == ShowResult.Failed) {
				UnityAds_Rewarded.ShowFailed.LogEvent(NetworkChecker.Instance.p_isConnectedToInternet ? 1 : 0);
				onFinishCallback(false);
				Debug.LogError("Video failed to show");
			}
			// Closed is logged for every result; unlike UnityAdsObject, no message is sent to
			// AdAdapter.
			UnityAds_Rewarded.Closed.LogEvent(NetworkChecker.Instance.p_isConnectedToInternet ? 1 : 0);
			Invoke("AfterCloseAd", 0.5f);
		}

		void AfterCloseAd() {
			reportFetchedEvent = true;
		}
	}
}
