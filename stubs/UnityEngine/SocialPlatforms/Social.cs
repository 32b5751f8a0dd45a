// Stand-in for the Unity engine (UnityEngine.Social, UnityEngine.SocialPlatforms, GameCenterPlatform): a sign-in stand-in, not Unity's code.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public enum UserScope
    {
        Global
    }

    public enum TimeScope
    {
        AllTime
    }

    public interface IUserProfile
    {
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        long value { get; set; }
        int rank { get; }
    }

    public interface IAchievement
    {
    }

    public interface IAchievementDescription
    {
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        UserScope userScope { get; set; }
        TimeScope timeScope { get; set; }
        IScore localUserScore { get; }
        void SetUserFilter(string[] userIDs);
        void LoadScores(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope)
        {
            // Only appends the id to Shown and ignores the time scope; Unity's GameCenterPlatform
            // opens the Game Center leaderboard view on iOS.
            EngineStandIn.SocialHost.Shown.Add("leaderboard:" + leaderboardID);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser
        {
            get { return EngineStandIn.SocialHost.User; }
        }

        /// <summary>
        /// Keeps the higher of the stored and reported score for the board instead of sending it to
        /// a platform service as Unity does; without sign-in nothing is stored and the callback
        /// gets false.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok)
            {
                long best;
                if (!EngineStandIn.SocialHost.Scores.TryGetValue(board, out best) || score > best)
                {
                    EngineStandIn.SocialHost.Scores[board] = score;
                }
            }
            if (callback != null)
            {
                callback(ok);
            }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok)
            {
                double old;
                if (!EngineStandIn.SocialHost.Achievements.TryGetValue(achievementID, out old) || progress > old)
                {
                    EngineStandIn.SocialHost.Achievements[achievementID] = progress;
                }
            }
            if (callback != null)
            {
                callback(ok);
            }
        }

        public static void ShowLeaderboardUI()
        {
            EngineStandIn.SocialHost.Shown.Add("leaderboards");
        }

        public static void ShowAchievementsUI()
        {
            EngineStandIn.SocialHost.Shown.Add("achievements");
        }

        public static ILeaderboard CreateLeaderboard()
        {
            return new EngineStandIn.SocialHost.Leaderboard();
        }
    }
}

namespace EngineStandIn
{
    // The host's part of the sign-in stand-in: NOT Unity's API. Scores keep the best reported value per board.
    public static class SocialHost
    {
        public static bool SignInSucceeds = true;
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public static readonly List<string> Shown = new List<string>();
        internal static readonly LocalUser User = new LocalUser();

        public static void Reset()
        {
            SignInSucceeds = true;
            User.authenticated = false;
            Scores.Clear();
            Achievements.Clear();
            Shown.Clear();
        }

        internal class LocalUser : ILocalUser
        {
            public string id
            {
                // A fixed id for every player, where Unity's local user takes its id from the
                // platform after sign-in.
                get { return "local-player"; }
            }

            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = SignInSucceeds;
                if (callback != null)
                {
                    callback(authenticated);
                }
            }
        }

        internal class Score : IScore
        {
            public long value { get; set; }
            public int rank { get; set; }
        }

        // Only the local user plays, so a reported score ranks first; no score gives rank 0.
        internal class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
            public UserScope userScope { get; set; }
            public TimeScope timeScope { get; set; }
            public IScore localUserScore { get; private set; }

            public void SetUserFilter(string[] userIDs)
            {
            }

            public void LoadScores(Action<bool> callback)
            {
                long value = 0;
                bool has = id != null && Scores.TryGetValue(id, out value);
                localUserScore = new Score { value = value, rank = has ? 1 : 0 };
                if (callback != null)
                {
                    callback(User.authenticated);
                }
            }
        }
    }
}
