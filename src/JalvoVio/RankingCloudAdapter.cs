using System;
using JalvoVio.Internal.RC;
using UnityEngine;

namespace JalvoVio
{
    /// <summary>
    /// Front of the leaderboards, achievements and cloud save services: adds the game's IRanking
    /// (IOSGameCenter) and ISavedGames (GoogleSaveGame) to its GameObject, set up with the
    /// configured ids, and receives their SendMessage callbacks.
    /// </summary>
    public class RankingCloudAdapter : Singleton<RankingCloudAdapter>
    {
        /// <summary>
        /// Raised with the result of every sign-in attempt.
        /// </summary>
        public static Action<bool> OnAuthenticationChanged = (bool isLoggedIn) => { };

        [SerializeField]
        private LeaderboardCfg[] leaderboards = { new LeaderboardCfg { leaderboardEnum = RCLeaderboard.Levels, leaderboardId = "Levels", leaderboardName = "Levels" } };
        [SerializeField]
        private AchievementsCfg[] achievements = {
            new AchievementsCfg { achievementEnum = RCAchievement.TutorialCompleted, achievementId = "TutorialCompleted" },
            new AchievementsCfg { achievementEnum = RCAchievement.StarterCompleted, achievementId = "StarterCompleted" },
            new AchievementsCfg { achievementEnum = RCAchievement.GalleriesCompleted, achievementId = "GalleriesCompleted" }
        };
        [SerializeField]
        private AchivementReveal[] hiddenAchievements = new AchivementReveal[0];

        public IRanking p_rankingInstance { get; private set; }

        public ISavedGames p_savedGamesInstance { get; private set; }

        protected override void Awakened()
        {
            p_rankingInstance = gameObject.AddComponent<IOSGameCenter>();
            p_rankingInstance.Init(leaderboards, achievements, hiddenAchievements);
            p_savedGamesInstance = gameObject.AddComponent<GoogleSaveGame>();
            p_savedGamesInstance.InternalInit();
        }

        private void LoginShow()
        {
        }

        private void LoginStateChanged(bool isLoggedIn)
        {
            OnAuthenticationChanged(isLoggedIn);
        }

        private void LeaderboardShown()
        {
        }

        private void PlayerScoreUpdated()
        {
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

        /// <summary>
        /// The load waits in the saved-games queue until the player is signed in.
        /// </summary>
        private void CloudInterfaceInitialized(bool initialized)
        {
            if (initialized)
            {
                p_savedGamesInstance.StartLoadingSavedGames();
            }
        }

        private void SavedGameSuccessfullyLoaded(string data)
        {
            Singleton<PrefsDataFacade>.Instance.LoadGameStateCloud(data);
        }

        private void SavedGameLoadFailed()
        {
        }

        private void SavingGameFinished(bool success)
        {
        }
    }
}
