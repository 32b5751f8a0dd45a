/*
 * Ad provider that does nothing, implementing IAdEvents and IRewardAd: nothing ever loads, every
 * readiness check returns false, and init, request and show calls do nothing, so an adapter wired
 * to it never shows ads.
 */
using System;
using UnityEngine;

namespace JalvoVio.Internal.Ads
{
	public class AdDummyImplementation : MonoBehaviour, IAdEvents, IRewardAd
	{
		public bool IsReady { get { return false; } }

		public void InitSdk(string intersistialId, string bannerId, string placementId) {
		}

		public bool IsFullScreenAdLoaded() {
			return false;
		}

		public bool IsBannerLoaded() {
			return false;
		}

		public void ShowFullscreenAd() {
		}

		public void ShowBannerAd() {
		}

		public void HideBannerAd() {
		}

		public void RequestInterstitial() {
		}

		public void RequestBanner() {
		}

		/// <summary>
		/// This is the only member with an effect, and it quits the application.
		/// </summary>
		public void ApplicationQuitRequest() {
			Application.Quit();
		}

		public void InitializeAndRequest(string id, string placementId) {
		}

		public void ShowRewardAd(Action<bool> onFinishCallback) {
		}
	}
}
