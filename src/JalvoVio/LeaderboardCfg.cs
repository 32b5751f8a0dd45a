using System;

namespace JalvoVio
{
    /// <summary>
    /// Ties a leaderboard to its id and name on the platform.
    /// </summary>
    [Serializable]
    public class LeaderboardCfg
    {
        public RCLeaderboard leaderboardEnum;
        public string leaderboardId;
        public string leaderboardName;
    }
}
