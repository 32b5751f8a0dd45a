/*
 * Decides when banners, interstitials and rewarded video may show, then hands the actual loading
 * and showing to the IAdEvents and IRewardAd components it adds to its own GameObject. Permission
 * combines local switches, the no-ads purchase, experiment flags and elapsed times that are stored
 * as tick strings in PlayerPrefs. Awakened records timestamps and attaches the Unity Ads
 * components, and Start initializes the SDK and requests ads when full-screen ads are allowed.
 * Banner visibility intent is tracked so that a banner that loads later is kept or hidden. Closing
 * a full-screen ad returns through AdsClosedCallback, which notifies listeners and requests the
 * next interstitial.
 */
using System;
using static SelbeDor.MediationTest;
using JalvoVio.Internal.Ads;
using UnityEngine;

namespace JalvoVio
{
	public class AdAdapter : Singleton<AdAdapter>
	{
		[SerializeField] private string ironSourceId_Android;
		[SerializeField] private string ironSourceId_Ios;

		/// <summary>
		/// Per-platform Unity Ads settings from the Inspector; Awakened copies the Android entry
		/// into sdkId, staticPlacement and rewardedPlacement, which Start then passes to the SDK
		/// components.
		/// </summary>
		[SerializeField] private UnityAdsConfig unityAdsAndroid;
		[SerializeField] private UnityAdsConfig unityAdsIos;

		[Serializable]
		private struct UnityAdsConfig
		{
			public string id;
			public string staticPlacement;
			public string rewardedPlacement;
		}

		/// <summary>
		/// Set from Debug.isDebugBuild in Awakened. When true, IsTimeAllowShowFullAds passes
		/// regardless of the timing and SupportFullScreen checks, but IsInterstitialReady still
		/// needs a loaded ad and FuelExperiments.InterstitialsOn.
		/// </summary>
		[HideInInspector] public bool m_showAlways = false;

		private bool supportBanner = false;
		/// <summary>
		/// The setter only stores the local switch, and the getter also turns false once the player
		/// has no-ads or the interstitial experiment is off, so setting true does not guarantee
		/// reading true back.
		/// </summary>
		public bool SupportFullScreen {
			get {
				return supportIntersistial && !PrefsDataFacade.Instance.HasNoAds() && MonetizationExperiments.InterstitialsActive;	
			}
			set{
				supportIntersistial = value;
			}
		}
		/// <summary>
		/// Banners also require full-screen support, a screen that is not CommonMethods.Is2_1Ratio,
		/// and the banner experiment; the stored supportBanner starts false, so banners stay off
		/// until something sets it.
		/// </summary>
		public bool SupportBanner {
			get {
				return supportBanner && SupportFullScreen && !PrefsDataFacade.Instance.HasNoAds() && !CommonMethods.Is2_1Ratio() && MonetizationExperiments.BannersActive;
			}
			set{
				supportBanner = value;
			}
		}
		
		/// <summary>
		/// Last requested banner visibility: ShowBanner sets it even when no banner is loaded yet,
		/// HideBanner clears it, and BannerLoaded uses it to keep or hide a banner that arrives
		/// later.
		/// </summary>
		private bool m_isBannerShallShown = false;

		private IAdEvents m_adsInterface;
		private IRewardAd m_rewardAds;

		private string sdkId;
		private string staticPlacement;
		private string rewardedPlacement;

		#region Unpleasant_things
		/// <summary>
		/// Both callbacks start as empty lambdas, so HideBanner, BannerLoaded and AdsClosedCallback
		/// can invoke them without a null check.
		/// </summary>
		public Action<bool> OnBannerVisible = (bool a) => { };
		public Action OnIntersistialClosed = () => { };
		#endregion

		private bool supportIntersistial = true;

		protected override void Awakened() {
			// Written only when missing, so it keeps the first-launch time in ticks, and the
			// post-install grace period in IsTimeAllowShowFullAds is measured from it.
			if (!PlayerPrefs.HasKey("_adsFreeTime")) {
				PlayerPrefs.SetString("_adsFreeTime", DateTime.UtcNow.Ticks.ToString());
			}

			// Overwritten on every launch and read by IsTimeFromAppStartPassed.
			PlayerPrefs.SetString("_adsAppStarted", DateTime.UtcNow.Ticks.ToString());

			sdkId = unityAdsAndroid.id;
			staticPlacement = unityAdsAndroid.staticPlacement;
			rewardedPlacement = unityAdsAndroid.rewardedPlacement;
			// Both added components share this GameObject, so the GetComponent lookups below find
			// them, and UnityAdsObject can reach AdsClosedCallback through SendMessage.
			gameObject.AddComponent<UnityAdsObject>();
			gameObject.AddComponent<UnityAdsRewardAd>();

			m_showAlways = Debug.isDebugBuild;

			m_adsInterface = GetComponent(typeof(IAdEvents)) as IAdEvents;
			m_rewardAds = GetComponent(typeof(IRewardAd)) as IRewardAd;
		}

		void Start() {
			// When full-screen ads are unsupported at start, nothing is initialized or requested,
			// including rewarded video.
			if (SupportFullScreen) {
				m_adsInterface.InitSdk(sdkId, null, staticPlacement); // For unity ads. iniSDK with staticPlacement

				RequestInterstitial();

				m_rewardAds.InitializeAndRequest(null, rewardedPlacement);
			}
		}

		#region BANNERS

		public void ShowBanner() {
			// The wish is recorded only when banners are allowed and the app-start delay has
			// passed; listeners hear true before the SDK show call.
			if (SupportBanner && IsTimeFromAppStartPassed()) {
				m_isBannerShallShown = true;
				if (m_adsInterface.IsBannerLoaded()) {

					if (m_adsInterface.IsBannerLoaded() && OnBannerVisible != null) {
						OnBannerVisible(true);
					}

					m_adsInterface.ShowBannerAd();
				} else {
					print("Banner is not ready yet.");
				}
			}
		}

		public bool IsRewardAdReady() {
			return m_rewardAds != null && m_rewardAds.IsReady;
		}

		/// <summary>
		/// Clears the wish even when no banner is loaded, and reports false to listeners whenever
		/// an ads component exists.
		/// </summary>
		public void HideBanner() {
			if (m_adsInterface != null) {
				m_isBannerShallShown = false;

				if (m_adsInterface.IsBannerLoaded()) {
					m_adsInterface.HideBannerAd();
				}
				OnBannerVisible(false);
			}
		}

		/// <summary>
		/// Does not check IsRewardAdReady; the callback gets true only for a finished view.
		/// </summary>
		public void ShowRewardAds(Action<bool> onFinishCallback) {
			m_rewardAds.ShowRewardAd(onFinishCallback);
		}
		#endregion
		
		#region INTERSISTIALS
		/// <summary>
		/// Requests only when full-screen ads are supported and nothing is already loaded, so
		/// repeated calls do not stack requests.
		/// </summary>
		public void RequestInterstitial() {
			// Initialize an InterstitialAd.
			if (SupportFullScreen && !m_adsInterface.IsFullScreenAdLoaded()) {
				m_adsInterface.RequestInterstitial();
			}
		}

		public void RequestBanner() {
			if (SupportBanner && !m_adsInterface.IsBannerLoaded()) {
				m_adsInterface.RequestBanner();
			}
		}

		/// <summary>
		/// Stamps are tick counts of 100 ns. Example: installed 600 s ago and last shown 90 s ago,
		/// with AdTimeAfterGameInstalled 300 and InterstitialsFrequencyTime 120, gives condition1
		/// true and condition2 false, so no ad unless m_showAlways is set. A missing _adsShownTime
		/// parses as 0, so the frequency rule passes.
		/// </summary>
		private bool IsTimeAllowShowFullAds() {
			long adFreeTime = long.Parse(PlayerPrefs.GetString("_adsFreeTime", "0"));
			long adShowTime = long.Parse(PlayerPrefs.GetString("_adsShownTime", "0"));
			TimeSpan adFreeTimepan = new TimeSpan(DateTime.UtcNow.Ticks - adFreeTime);
			TimeSpan adShowTimepan = new TimeSpan(DateTime.UtcNow.Ticks - adShowTime);
			bool condition1 = adFreeTimepan.TotalSeconds > GTMParameters.AdTimeAfterGameInstalled;
			bool condition2 = adShowTimepan.TotalSeconds > MonetizationExperiments.InterstitialsFrequencyTime;
			return (SupportFullScreen && condition1 && condition2 && IsTimeFromAppStartPassed()) || m_showAlways;	
		}

		/// <summary>
		/// ShowInterstitial's gate: the timing rules plus a loaded ad and
		/// FuelExperiments.InterstitialsOn.
		/// </summary>
		public bool IsInterstitialReady() {
			return IsTimeAllowShowFullAds() && m_adsInterface != null && m_adsInterface.IsFullScreenAdLoaded() && FuelExperiments.InterstitialsOn;
		}
		/// <summary>
		/// Skips the timing, no-ads and experiment checks; only a loaded full-screen ad is
		/// required.
		/// </summary>
		public bool IsRewardInterstitialReady() {
			return m_adsInterface != null && m_adsInterface.IsFullScreenAdLoaded();
		}

		public bool ShowInterstitial() {
			if (IsInterstitialReady()) {
				// Stamping before the show restarts the InterstitialsFrequencyTime window.
				PlayerPrefs.SetString("_adsShownTime", DateTime.UtcNow.Ticks.ToString());

				m_adsInterface.ShowFullscreenAd();
				
				return true;
			}
			
			print("Interstitial is not ready yet.");
			return false;
		}

		public bool ShowRewardInterstitial() {
			if (IsRewardInterstitialReady()) {
				// Also stamps _adsShownTime, so showing a reward interstitial delays the next
				// regular one.
				PlayerPrefs.SetString("_adsShownTime", DateTime.UtcNow.Ticks.ToString());

				m_adsInterface.ShowFullscreenAd();
				
				return true;
			}
			
			print("Interstitial is not ready yet.");
			return false;
		}
		#endregion

		/// <summary>
		/// When no banner is wanted, HideBanner hides it and already reports false, so listeners
		/// receive false twice; when one is wanted, they receive true.
		/// </summary>
		public void BannerLoaded() {
			if (!m_isBannerShallShown) {
				HideBanner();
			}
			
			Debug.Log("xaz BannerLoaded(): "+m_isBannerShallShown);
			OnBannerVisible(m_isBannerShallShown);
		}

		/// <summary>
		/// Compares seconds since this launch's stamp with AdTimeAfterGameStarted; for example, 45
		/// s elapsed against 60 gives false.
		/// </summary>
		private bool IsTimeFromAppStartPassed() {
			long adStartedTime = long.Parse(PlayerPrefs.GetString("_adsAppStarted", "0"));
			var adTimepan = new TimeSpan(DateTime.UtcNow.Ticks - adStartedTime);
			return adTimepan.TotalSeconds > GTMParameters.AdTimeAfterGameStarted;
		}

		/// <summary>
		/// Reached by name through SendMessage from UnityAdsObject after every full-screen show
		/// result, so renaming it breaks that link; it notifies listeners first, then requests the
		/// next interstitial.
		/// </summary>
		void AdsClosedCallback() {
			OnIntersistialClosed();
			RequestInterstitial();
		}
	}
}
