using System;
using UnityEngine;

namespace JalvoVio
{
    /// <summary>
    /// Front of the leaderboards and achievements service: hands out the IRanking component on the
    /// same GameObject, set up with the configured ids, and receives its SendMessage callbacks.
    /// </summary>
    public class RankingCloudAdapter : Singleton<RankingCloudAdapter>
    {
        /// <summary>
        /// Raised with the result of every sign-in attempt.
        /// </summary>
        public static Action<bool> OnAuthenticationChanged = (bool isLoggedIn) => { };

        [SerializeField]
        private LeaderboardCfg[] leaderboards = new LeaderboardCfg[0];
        [SerializeField]
        private AchievementsCfg[] achievements = new AchievementsCfg[0];
        [SerializeField]
        private AchivementReveal[] hiddenAchievements = new AchivementReveal[0];

        public IRanking p_rankingInstance { get; private set; }

        protected override void Awakened()
        {
            p_rankingInstance = GetComponent(typeof(IRanking)) as IRanking;
            p_rankingInstance.Init(leaderboards, achievements, hiddenAchievements);
        }

        private void LoginStateChanged(bool isLoggedIn)
        {
            OnAuthenticationChanged(isLoggedIn);
        }

        /// <summary>
        /// Sent after the first sign-in on this device: the progress made before it is reported.
        /// </summary>
        private void SynchronizeScore(bool synchronize)
        {
            if (synchronize)
            {
                new LeaderboardsControl().TryReportScoreToLeaderboards();
            }
        }

        private void SynchronizeAchievement(bool synchronize)
        {
            if (synchronize)
            {
                new AchievementsControl().TryReportAchievements();
            }
        }
    }
}
