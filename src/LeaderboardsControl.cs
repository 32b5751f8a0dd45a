/*
 * Sends the number of unlocked levels as the Levels leaderboard score, and only when the ranking
 * instance is authenticated. Otherwise it sends nothing.
 */
using UnityEngine;
using JalvoVio;

public class LeaderboardsControl {
	public void TryReportScoreToLeaderboards() {
        if (Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated) {
			int count = Singleton<PrefsDataFacade>.Instance.UnlockedLevelsCount();
			Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.ReportScore(RCLeaderboard.Levels, count);
		}
	}
}
