using System;

namespace JalvoVio
{
    /// <summary>
    /// Ties an achievement to its id on the platform.
    /// </summary>
    [Serializable]
    public class AchievementsCfg
    {
        public RCAchievement achievementEnum;
        public string achievementId;
    }
}
