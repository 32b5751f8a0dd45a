/*
 * A sign-in, score and achievement service; RankingCloudAdapter adds it as IOSGameCenter.
 */
namespace JalvoVio
{
    /// <summary>
    /// A leaderboards and achievements service (RankingCloudAdapter.p_rankingInstance).
    /// </summary>
    public interface IRanking
    {
        bool p_IsAuthenticated { get; }

        /// <summary>
        /// RankingCloudAdapter calls Init right after adding the component and passes its
        /// serialized configs.
        /// </summary>
        void Init(LeaderboardCfg[] leaderboardsCfg, AchievementsCfg[] achievementsCfg, AchivementReveal[] hiddenAchievements);

        void Login();

        void ReportScore(RCLeaderboard leaderboard, long score);

        void AchievementUnlock(RCAchievement achievement);

        void ShowLeaderboards();

        void ShowAchievements();
    }
}
