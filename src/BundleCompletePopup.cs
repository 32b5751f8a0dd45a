/*
 * Runs when the player returns from the gallery to the level selector. It enters the level
 * selector and, if the level's bundle has a pending reward and the experiment grants a positive
 * amount, shows the completion popup, records the reward as claimed and exits the level selector
 * again. The pack and bundle are kept so that the close button can grant the reward for that
 * bundle and then go back to the bundles screen.
 */
using UnityEngine;

public class BundleCompletePopup : MonoBehaviour
{
	[SerializeField]
	private GUI_BundleCompletedPopup popup;

	private LevelSelector levelSelector;

	private GameDirector gameDirector;

	private int pack;

	private int bundle;

	public void Init(LevelSelector levelSelector, GameDirector gameDirector)
	{
		this.levelSelector = levelSelector;
		this.gameDirector = gameDirector;
	}

	public void OnEnterToLevelSelectorFromGallery(Level level)
	{
		pack = level.BundlePack;
		bundle = level.Bundle;
		string key = GetKey(level);
		levelSelector.OnEnter();
		if (BundleCompleteRewardController.IsRewardAvailable(level) && MonetizationExperiments.BundleCompletedAmount > 0)
		{
			popup.ShowPoup(level.BundlePack, level.Bundle);
			BundleCompleteRewardController.RewardClaimed(level);
			levelSelector.OnExit();
		}
	}

	public void OnCloseButtonClick()
	{
		AddReward();
		popup.HidePopup();
		gameDirector.OnBackToBundlesButtonClicked();
	}

	private void AddReward()
	{
		if (FuelExperiments.IsOn)
		{
			// In fuel mode the amount depends on the pack and bundle. Otherwise the player gets
			// the flat hint amount from the experiment.
			Singleton<PrefsDataFacade>.Instance.AddFuel(FuelExperiments.FuelReward(pack, bundle));
		}
		else
		{
			Singleton<PrefsDataFacade>.Instance.AddHints(MonetizationExperiments.BundleCompletedAmount);
		}
	}

	private string GetKey(Level level)
	{
		return "BundleComplete" + level.BundlePack + "_" + level.Bundle;
	}
}
