/*
 * Tracks one reward per bundle with two PlayerPrefs flags for each pack/bundle pair. The ready
 * flag is set when a newly completed level is the last in its bundle, and the complete flag is set
 * once the reward is claimed. A reward counts as available only while the ready flag exists and
 * the complete flag does not, so each bundle pays out once.
 */
using UnityEngine;

public class BundleCompleteRewardController
{
	public static void OnLevelComplete(Level level, bool isLevelNew, bool isLevelLastInBundle)
	{
		string key = IsReadyToRewardKey(level);
		string key2 = IsBundleCompleteKey(level);
		if (isLevelNew && isLevelLastInBundle && !PlayerPrefs.HasKey(key) && !PlayerPrefs.HasKey(key2))
		{
			PlayerPrefs.SetInt(key, 1);
		}
	}

	public static bool IsRewardAvailable(Level level)
	{
		string key = IsReadyToRewardKey(level);
		string key2 = IsBundleCompleteKey(level);
		if (PlayerPrefs.HasKey(key) && !PlayerPrefs.HasKey(key2))
		{
			return true;
		}
		return false;
	}

	public static void RewardClaimed(Level level)
	{
		string key = IsBundleCompleteKey(level);
		PlayerPrefs.SetInt(key, 1);
	}

	private static string IsReadyToRewardKey(Level level)
	{
		// For example, pack 1 and bundle 2 give the key "ReadyToReward_1_2".
		return "ReadyToReward_" + level.BundlePack + "_" + level.Bundle;
	}

	private static string IsBundleCompleteKey(Level level)
	{
		return "IsBundleComplete_" + level.BundlePack + "_" + level.Bundle;
	}
}
