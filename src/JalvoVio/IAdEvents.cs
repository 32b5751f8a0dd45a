namespace JalvoVio
{
    /// <summary>
    /// An interstitial and banner ad network as AdAdapter drives it.
    /// </summary>
    public interface IAdEvents
    {
        void InitSdk(string id, string bannerId, string placementId);

        bool IsFullScreenAdLoaded();

        bool IsBannerLoaded();

        void RequestInterstitial();

        void RequestBanner();

        void ShowFullscreenAd();

        void ShowBannerAd();

        void HideBannerAd();
    }
}
