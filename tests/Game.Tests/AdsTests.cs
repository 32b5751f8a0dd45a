using EngineStandIn;
using JalvoVio;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void RewardedAdAnswersTrueWhenFinishedAndFalseWhenSkipped()
    {
        StoreWorld.Globals();
        Host.Step(2);
        Assert.True(AdAdapter.Instance.IsRewardAdReady());
        var answers = new System.Collections.Generic.List<bool>();

        // Answers are only read after Host.Step, so each show's callback is expected once the host
        // has run two steps, not during the ShowRewardAds call.
        AdAdapter.Instance.ShowRewardAds(answers.Add);
        Host.Step(2);
        // The first show ran with the host's default result and answered true; Skipped makes the
        // second answer false, which gives the list [true, false].
        AdsHost.NextResult = ShowResult.Skipped;
        AdAdapter.Instance.ShowRewardAds(answers.Add);
        Host.Step(2);

        Assert.Equal(new[] { true, false }, answers);
        Assert.Equal(new[] { "rewardedVideo", "rewardedVideo" }, AdsHost.Shown);
    }

    [Fact]
    public void RewardedVideoOffersGiveTheirHintsOrBrushesOnlyForAFinishedAd()
    {
        using var server = new AnalyticsServer();
        // Switches on the event-pack uploader and points it at the local AnalyticsServer, so the
        // RewardedAdWatched event can be seen arriving as a pack.
        StoreWorld.Globals(true, ("MA_Enable", true), ("MA_URL", server.BaseUrl + "events"), ("MA_PacksLimit", 10));
        Host.Step(2);
        GameObject bundles = StoreWorld.Inactive("Bundles");
        GameObject videoHints = StoreWorld.Child(bundles, "VideoHints");
        var offers = StoreWorld.Set(bundles.AddComponent<BundlesSpecialOfferManager>(), ("hintPackOffer", StoreWorld.Child(bundles, "HintPack")),
            ("videoHintsOffer", videoHints), ("fuelPackOffer", StoreWorld.Child(bundles, "FuelPack")), ("videoFuelOffer", StoreWorld.Child(bundles, "VideoFuel")));
        var hintsOffer = StoreWorld.Set(videoHints.AddComponent<GUI_RewardedVideoOffer>(), ("rewardType", RewardType.Hints));
        bundles.SetActive(true);
        // A single call may leave the video-hints offer hidden, so the test repeats it until that
        // offer is the one shown.
        do { offers.OnBundlesSceneOpened(); } while (!videoHints.activeSelf);
        // The expected count is taken before the click: the current hints plus one video's worth.
        int hints = PrefsDataFacade.Instance.GetHintsCount() + MonetizationExperiments.VideoHintsAmount;

        hintsOffer.OnWatchAdButtonClicked();
        Host.Step(2);
        Assert.Equal(hints, PrefsDataFacade.Instance.GetHintsCount());
        RemoteConfigWorld.RunUntil(() => server.Packs.Exists(p => p.Contains("\"action\":\"RewardedAdWatched\"")));
        Assert.Contains(server.Packs, p => p.Contains("\"action\":\"RewardedAdWatched\""));
        // A skipped ad must leave the hint count where the finished ad put it.
        AdsHost.NextResult = ShowResult.Skipped;
        hintsOffer.OnWatchAdButtonClicked();
        Host.Step(2);
        Assert.Equal(hints, PrefsDataFacade.Instance.GetHintsCount());

        AdsHost.NextResult = ShowResult.Finished;
        var store = StoreWorld.StoreScene().GetComponent<InappStoreSceneManager>();
        var videoFuel = (GameObject)StoreWorld.Get(store, "rewardedVideoFuel");
        int fuel = PrefsDataFacade.Instance.GetFuelAmount() + FuelExperiments.VideoFuelAmount;
        // Opening the store on the hints page must show the rewarded fuel video, which then gets
        // an offer of type Fuel and is expected to add VideoFuelAmount.
        store.Init(null, true, IAPStorePageType.Hints);
        Assert.True(videoFuel.activeSelf);
        StoreWorld.Set(videoFuel.AddComponent<GUI_RewardedVideoOffer>(), ("rewardType", RewardType.Fuel)).OnWatchAdButtonClicked();
        Host.Step(2);
        Assert.Equal(fuel, PrefsDataFacade.Instance.GetFuelAmount());
    }

    [Fact]
    public void InterstitialWaitsForItsTimersAndStopsAfterAPurchase()
    {
        StoreWorld.Globals(false, ("AdTimeAfterGameInstalled", 3600));
        Host.Step(2);
        AdAdapter ads = AdAdapter.Instance;
        Assert.False(ads.IsInterstitialReady());

        // Each Settings call sets one timer to an hour. With the install or start timer set, no
        // interstitial is ready; with only the between-ads timer, the first ad is ready and the
        // second is refused.
        StoreWorld.Settings(false, ("AdTimeAfterGameStarted", 3600));
        Assert.False(ads.IsInterstitialReady());

        StoreWorld.Settings(false, ("AdTimeBetweenAds", 3600));
        Assert.True(ads.IsInterstitialReady());
        Assert.True(ads.ShowInterstitial());
        Assert.False(ads.IsInterstitialReady());
        Assert.False(ads.ShowInterstitial());

        // With no timers the ad is ready again, and a purchase alone must turn it off.
        StoreWorld.Settings(false);
        Assert.True(ads.IsInterstitialReady());
        StoreWorld.Buy(IAPProduct.HintPack1);
        Assert.False(ads.IsInterstitialReady());
        // Only the one accepted interstitial reached AdsHost; the refused call and the gated check
        // showed nothing.
        Assert.Single(AdsHost.Shown);
    }
    [Fact]
    public void InterstitialBeforeALevelThenTheLevelStartsAndEnoughAdsEarnAHint()
    {
        var scene = LevelsScene.Open();
        // Marks the session as played before the first level spawns; the test expects the popup on
        // the very first BeforeLevelSpawned.
        DeviceStoredData.PlayedGameInThisSession = true;
        var popup = (InterstitialPopupController)LevelsScene.Field(scene.Director, "interstitialPopupController");
        bool started = false;
        var holder = (UnityEngine.GameObject)StoreWorld.Get(popup, "holder");
        int hints = PrefsDataFacade.Instance.GetHintsCount();
        for (int i = 0; i < MonetizationExperiments.InterstitialsChargesRequired; i++)
        {
            started = false;
            // The level-start callback must wait while the popup holder is shown and run only
            // after the ad button is clicked and the host has stepped.
            scene.Director.BeforeLevelSpawned(() => started = true);
            Assert.True(holder.activeSelf);
            Assert.False(started);
            popup.OnAdButtonClicked();
            Host.Step(2);
            Assert.True(started);
            Assert.False(holder.activeSelf);
        }
        var reward = (InterstitialRewardPopupController)StoreWorld.Get(popup, "rewardPopupController");
        Assert.True(((UnityEngine.GameObject)StoreWorld.Get(reward, "holder")).activeSelf);
        // Claiming twice must add just one hint and clear the charges, with one ad shown per
        // charge.
        reward.OnClaimRewardButtonClicked();
        reward.OnClaimRewardButtonClicked();
        Assert.Equal(hints + 1, PrefsDataFacade.Instance.GetHintsCount());
        Assert.Equal(0, PrefsDataFacade.Instance.GetInterstitialChargesCount());
        Assert.Equal(MonetizationExperiments.InterstitialsChargesRequired, AdsHost.ShownCount);
    }
}
