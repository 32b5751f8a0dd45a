using JalvoVio;
using UnityEngine;

/// <summary>
/// A rewarded video offer's button: a finished ad gives the video amount of hints or brushes.
/// </summary>
public class GUI_RewardedVideoOffer : MonoBehaviour {
    [SerializeField]
    private RewardType rewardType;

    public void OnWatchAdButtonClicked() {
        if (Singleton<AdAdapter>.Instance.IsRewardAdReady()) {
            Singleton<AdAdapter>.Instance.ShowRewardAds(finished => {
                if (finished) {
                    if (rewardType == RewardType.Hints) {
                        Singleton<PrefsDataFacade>.Instance.AddHints(MonetizationExperiments.VideoHintsAmount);
                    }

                    if (rewardType == RewardType.Fuel) {
                        Singleton<PrefsDataFacade>.Instance.AddFuel(FuelExperiments.VideoFuelAmount);
                    }

                    SelbeDor.Monetization.RewardedAdWatched.LogEvent(rewardType.ToString());
                }
            });
        }
    }
}
