using EngineStandIn;
using JalvoVio;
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

        AdAdapter.Instance.ShowRewardAds(answers.Add);
        Host.Step(2);
        AdsHost.NextResult = ShowResult.Skipped;
        AdAdapter.Instance.ShowRewardAds(answers.Add);
        Host.Step(2);

        Assert.Equal(new[] { true, false }, answers);
        Assert.Equal(new[] { "rewardedVideo", "rewardedVideo" }, AdsHost.Shown);
    }

    [Fact]
    public void InterstitialWaitsForItsTimersAndStopsAfterAPurchase()
    {
        StoreWorld.Globals(false, ("AdTimeAfterGameInstalled", 3600));
        Host.Step(2);
        AdAdapter ads = AdAdapter.Instance;
        Assert.False(ads.IsInterstitialReady());

        StoreWorld.Settings(false, ("AdTimeAfterGameStarted", 3600));
        Assert.False(ads.IsInterstitialReady());

        StoreWorld.Settings(false, ("AdTimeBetweenAds", 3600));
        Assert.True(ads.IsInterstitialReady());
        Assert.True(ads.ShowInterstitial());
        Assert.False(ads.IsInterstitialReady());
        Assert.False(ads.ShowInterstitial());

        StoreWorld.Settings(false);
        Assert.True(ads.IsInterstitialReady());
        PrefsDataFacade.Instance.BuyIAP(IAPProduct.HintPack1);
        Assert.False(ads.IsInterstitialReady());
        Assert.Single(AdsHost.Shown);
    }
}
