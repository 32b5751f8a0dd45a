/*
 * Unlocks up to three achievements on the ranking service when the matching progress is complete,
 * and does nothing unless the player is authenticated there. Each achievement has its own
 * PlayerPrefs marker, so calling this repeatedly reports each unlock at most once per device.
 */
using JalvoVio;
using UnityEngine;

public class AchievementsControl
{
	public void TryReportAchievements()
	{
		Debug.Log("VVV " + Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated + " : " + Singleton<PrefsDataFacade>.Instance.IsBundleCompleted(0, 0));
		if (!Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated)
		{
			return;
		}
		if (Singleton<PrefsDataFacade>.Instance.IsBundleCompleted(0, 0) && !PlayerPrefs.HasKey("__EARNED_TutorialCompleted"))
		{
			// The marker is written before the unlock call, so later calls skip this achievement
			// whatever the unlock call does.
			PlayerPrefs.SetInt("__EARNED_TutorialCompleted", 1);
			Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.AchievementUnlock(RCAchievement.TutorialCompleted);
		}
		if (Singleton<PrefsDataFacade>.Instance.IsPackCompleted(0) && !PlayerPrefs.HasKey("__EARNED_StarterCompleted"))
		{
			PlayerPrefs.SetInt("__EARNED_StarterCompleted", 1);
			Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.AchievementUnlock(RCAchievement.StarterCompleted);
		}
		if (Singleton<PrefsDataFacade>.Instance.IsPackCompleted(1) && !PlayerPrefs.HasKey("__EARNED_GalleriesCompleted"))
		{
			PlayerPrefs.SetInt("__EARNED_GalleriesCompleted", 1);
			Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.AchievementUnlock(RCAchievement.GalleriesCompleted);
		}
	}
}
