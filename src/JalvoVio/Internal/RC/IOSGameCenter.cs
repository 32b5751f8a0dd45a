/*
 * Connects the game to Game Center through Unity's Social API for login, score reports,
 * achievement progress, and the platform leaderboard and achievement screens. Init must run first:
 * it turns the configuration arrays into lookup lists that map RCLeaderboard and RCAchievement
 * values to platform ids, and seeds a per-leaderboard cache of the local player's ranking. Login
 * authenticates, and GameCenterAuthentication turns the result into LoginStateChanged plus, on the
 * first login recorded on the device, synchronization messages. Leaderboard loads run as a chain
 * through the configured list, caching each rank found. Score and achievement reports are dropped
 * silently while unauthenticated.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace JalvoVio.Internal.RC
{
    /// <summary>
    /// AppStore GameCenter implementation of the IRanking interface.
    /// </summary>
    public class IOSGameCenter : MonoBehaviour, IRanking
    {
        
        UnityEngine.SocialPlatforms.IAchievementDescription[] m_achievementsArr;

        UnityEngine.SocialPlatforms.IAchievement[] m_achievementsArrRevealed;

        #region UtilsImplementation

        public bool p_IsAuthenticated
        {
            get
            {
                return Social.localUser.authenticated;
            }
            
        }

        /// <summary>
        /// Persisted in PlayerPrefs so it survives restarts; only the key's presence matters, not
        /// its stored value.
        /// </summary>
        public bool p_WasLoggedIn
        {
            get
            {
                return PlayerPrefs.HasKey("__SocialLogged");
            }

            set
            {
                if (value)
                {
                    PlayerPrefs.SetInt("__SocialLogged", 1);
                }
                else
                {
                    PlayerPrefs.DeleteKey("__SocialLogged");
                }
            }
        }

        public string p_playerId
        {
            get
            {
                return Social.localUser.id;
            }
        }

        /// <summary>
        /// Initializes Rankings plugin with all leaderboards names and achievements ids
        /// </summary>
        /// <param name="leaderboardsCfg">array with leaderboards</param>
        /// <param name="achievementsCfg">array with achievements</param>
        public void Init(LeaderboardCfg[] leaderboardsCfg, AchievementsCfg[] achievementsCfg, AchivementReveal[] hiddenAchievements)
        {
           // ToList throws on a null array and Dictionary.Add throws on a repeated
           // leaderboardEnum, so each config array must be non-null and list each leaderboard
           // once.
           m_leaderboardMapping = leaderboardsCfg.ToList();
           m_achievementMapping = achievementsCfg.ToList();
           m_hiddenAchievements = hiddenAchievements.ToList();
           // Each configured leaderboard starts with null ranking data until a load stores a rank.
           m_leaderboards = new Dictionary<RCLeaderboard, RankingData?>();
           foreach(var v in leaderboardsCfg)
             m_leaderboards.Add(v.leaderboardEnum, null);

        }

        /// <summary>
        /// Logins user with his social account (Google+, Game Center, Facebook)
        /// </summary>
        public void Login()
        {
            // LoginShow is sent only while no earlier login is recorded on this device.
            if (!p_WasLoggedIn)
            {
                SendMessage("LoginShow");
            }
            // The result arrives through the callback; all login state changes happen in
            // GameCenterAuthentication.
            Social.localUser.Authenticate(delegate (bool success) {
                GameCenterAuthentication(success);
            });

        }

        public void LogOut()
        {

        }

        /// <summary>
        /// Gets ranking data of specified leaderboard
        /// </summary>
        /// <returns>local player ranking data</returns>
        /// <param name="leaderboard">leaderboard enum</param>
        public RankingData? GetRankingData(RCLeaderboard leaderboard)
        {
            // Throws KeyNotFoundException for a leaderboard not passed to Init; returns null while
            // no rank has been loaded for it.
            return m_leaderboards[leaderboard];
        }

        /// <summary>
        /// Shows all achievements
        /// </summary>
        public void ShowAchievements()
        {
            SendMessage("LeaderboardShown");
            Social.ShowAchievementsUI();
        }

        /// <summary>
        /// Report score for specified leaderboard and updates cloud
        /// </summary>
        /// <param name="leaderboard">leaderboard enum</param>
        /// <param name="score">score</param>
        public void ReportScore(RCLeaderboard leaderboard, long score)
        {
            if (p_IsAuthenticated)
            {
                // First throws InvalidOperationException when the leaderboard has no mapping
                // entry. Reports use leaderboardName, while leaderboard loads match on
                // leaderboardId.
                string achievementId = m_leaderboardMapping.First(v => v.leaderboardEnum == leaderboard).leaderboardName;
                // A successful report schedules UpdateLeaderboardsScore through OnScoreSubmitted.
                Social.ReportScore(score, achievementId, delegate(bool success) {
					OnScoreSubmitted(success);
				});
            } 
        }

        /// <summary>
        /// Shows platform default leaderboards UI
        /// </summary>
        public void ShowLeaderboards()
        {
            SendMessage("LeaderboardShown");
            Social.ShowLeaderboardUI();
        }

        /// <summary>
        /// Shows platform leaderboard UI on specified leaderboard
        /// </summary>
        /// <param name="leaderboard">leaderboard enum</param>
        public void ShowLeaderboards(RCLeaderboard leaderboard)
        {
            SendMessage("LeaderboardShown");
            // Opens the all-time view of the mapped leaderboard.
            GameCenterPlatform.ShowLeaderboardUI(m_leaderboardMapping.First(v => v.leaderboardEnum == leaderboard).leaderboardName, UnityEngine.SocialPlatforms.TimeScope.AllTime);
        }

        /// <summary>
        /// Updates cloud rankings
        /// </summary>
        public void UpdateRankings()
        {
           UpdateLeaderboardsScore();
        }

        /// <summary>
        /// Increments the achievement (just progress to unlock achievement)
        /// </summary>
        /// <param name="achievement">achievement ID</param>
        /// <param name="progress">progress 0.0 to 1.0</param>
        /// 
        public void AchievementIncrement(RCAchievement achievement, float progress)
        {
            // Progress of zero or below is ignored. The 0..1 value is sent as a percentage, so
            // 0.35 becomes 35.
            if (p_IsAuthenticated && progress > 0.0f)
            {
                string achievementId = m_achievementMapping.First(v => v.achievementEnum == achievement).achievementId;
                Social.ReportProgress(achievementId, (float)progress*100f, delegate(bool success) {
                    Debug.Log("Achievement incremented status: " + success);
                });
            }
        }

        /// <summary>
        /// Unlocks the achievement via score reporting
        /// </summary>
        /// <param name="achievement">achievement id</param>
        public void AchievementUnlock(RCAchievement achievement)
        {
            Debug.Log("Unlocking1 ");
            if (p_IsAuthenticated)
            {
                string achievementId = m_achievementMapping.First(v => v.achievementEnum == achievement).achievementId;
                // 100 is full completion on the same percentage scale AchievementIncrement uses.
                Social.ReportProgress(achievementId, 100d, delegate(bool success) {
                Debug.Log("Achievement unlocked status: " + success);
                });
            } 
        }

        public void AchievementReveal(RCAchievement achievement)
        {
        }

        #endregion

        #region Private Methods
        private void GameCenterAuthentication(bool status)
        {
            if (status)
            {
                Debug.Log("AUTHENTICATION SUCCESS");

                // On the first recorded login, other components are asked to synchronize scores
                // and achievements, and the pending-update flag is cleared so no leaderboard
                // update runs below on this path.
                if (!p_WasLoggedIn)
                {
                    p_WasLoggedIn = true;
                    SendMessage("SynchronizeScore", true);
                    SendMessage("SynchronizeAchievement", true); 
                    m_mustUpdateLeaderboardsAfterLogin = false;
                    m_timeLatchLeaderboardUpdate = -100.0f;
                }
                // Sent on every successful authentication, first or not.
                SendMessage("LoginStateChanged", true);
               
                // The flag starts true and is set again by each failure. A returning player's
                // first success in a session, or a success after a failure, therefore triggers one
                // update.
                if (m_mustUpdateLeaderboardsAfterLogin)
                {
                    UpdateLeaderboardsScore();
                }
                m_mustUpdateLeaderboardsAfterLogin = false;
               
            }
            else
            {
                // Failure clears the recorded login, so the next Login sends LoginShow again, and
                // marks an update as pending for the next success.
                m_mustUpdateLeaderboardsAfterLogin = true;
                p_WasLoggedIn = false;
                Debug.Log("AUTHENTICATION FAILED");
                SendMessage("LoginStateChanged", false);
                
            }
        }

        private void UpdateLeaderboardsScore()
        {
        }

        private void LoadLeaderboard(string leaderboardId)
        {
            Debug.Log("A11");
            // Filtering to the local user's all-time global entry makes localUserScore carry the
            // player's own value and rank.
            ILeaderboard bestScoreLeaderboard = Social.CreateLeaderboard();
            bestScoreLeaderboard.id = leaderboardId;
            bestScoreLeaderboard.SetUserFilter(new string[] { Social.localUser.id });
            bestScoreLeaderboard.timeScope = TimeScope.AllTime;
            bestScoreLeaderboard.userScope = UserScope.Global;
            bestScoreLeaderboard.LoadScores(delegate (bool success) {
                OnPlayerScoreUpdated(success, bestScoreLeaderboard);
            });
        }

        /// <summary>
        /// Finds the mapping entry whose leaderboardId matches the loaded board, caches its rank,
        /// then loads the next entry, so loads run one after another in list order. With [A, B, C],
        /// the callback for A starts B, B starts C, and C ends the chain. The success flag is not
        /// read.
        /// </summary>
        private void OnPlayerScoreUpdated(bool success, ILeaderboard leaderboard)
        {
            for (int i = 0; i < m_leaderboardMapping.Count; i++)
            {
                Debug.Log("A22" + leaderboard.id + " ::" + m_leaderboardMapping[i].leaderboardId);
                if (leaderboard.id.Equals(m_leaderboardMapping[i].leaderboardId))
                {
                    // A rank of -1 means the player has no entry, so the cached value stays as it
                    // was.
                    if (leaderboard.localUserScore.rank != -1)
                    {
                        m_leaderboards[m_leaderboardMapping[i].leaderboardEnum] = new RankingData(leaderboard.localUserScore.value, leaderboard.localUserScore.rank);
                        // Restarting the 0.8 s timer on each stored rank collapses a chain of
                        // loads into one PlayerScoreUpdated, sent 0.8 s after the last one.
                        if (IsInvoking("ScoreUpdatedNotify"))
                        {
                            CancelInvoke("ScoreUpdatedNotify");
                        }
                        Debug.Log("Updated " + leaderboard.localUserScore.value + " :: " + leaderboard.localUserScore.rank);
                        Invoke("ScoreUpdatedNotify", 0.8f);
                    }
                    // The break stops the scan once the next load is started; after the last entry
                    // the loop simply runs out.
                    if (i + 1 < m_leaderboardMapping.Count)
                    {
                        LoadLeaderboard(m_leaderboardMapping[i + 1].leaderboardId);
                        break;
                    }
                }
            }
        }

        private void OnScoreSubmitted(bool success)
        {
            if (success)
            {
                // Delayed by 1 s through Invoke, which finds the method by name.
                Invoke("UpdateLeaderboardsScore", 1.0f);
            }
            Debug.Log("OnScoreSubmited:" + success);
        }

        /// <summary>
        /// Target of the debounced Invoke in OnPlayerScoreUpdated.
        /// </summary>
        private void ScoreUpdatedNotify()
        {
            Debug.Log("OnScoreNotify");
            SendMessage("PlayerScoreUpdated");
        }

		public void CheckAchievementNeedReveal() 
        {
        }

        #endregion
        #region Data


        private float m_timeLatchLeaderboardUpdate = -100.0f;

        /// <summary>
        /// Leaderboards ranking data
        /// </summary>
        private Dictionary<RCLeaderboard, RankingData?> m_leaderboards;

        /// <summary>
        /// Leaderboards names
        /// </summary>
        List<LeaderboardCfg> m_leaderboardMapping;

        /// <summary>
        /// Achievements IDs
        /// </summary>
        List<AchievementsCfg> m_achievementMapping;

        /// <summary>
        /// Hidden Achivements
        /// </summary>
        List<AchivementReveal> m_hiddenAchievements;
       
        /// <summary>
        /// flag if we must update leaderboard after login callback
        /// </summary>
        private bool m_mustUpdateLeaderboardsAfterLogin = true;

        private bool m_needReconnect;

        Coroutine loadAchievements;

        #endregion
    }
}
