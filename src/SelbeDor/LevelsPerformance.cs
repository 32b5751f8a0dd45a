/*
 * Both outcome actions and both time-spent actions share one label format and one field set.
 * Success and Failed pass their own label name into SuccessFailedRatio.LogAll. The two time-spent
 * actions pass their action name into LogTimeSpent.
 */
using System.Collections.Generic;

namespace SelbeDor
{
    /// <summary>
    /// First-time results per level: whether it was won or left, and the seconds spent on it. Each
    /// goes to CA with the level in the label and to MicroAnalytics with the level as fields.
    /// </summary>
    public class LevelsPerformance : CA.AnalyticsCategory<LevelsPerformance>
    {
        /// <summary>
        /// E.g. pack 0, bundle 2, level 5 gives "Level 00-02-05".
        /// </summary>
        private static string GetLevelName(int bundlePack, int bundle, int level)
        {
            return "Level " + CA.GetAnalyticsOrder(bundlePack) + "-" + CA.GetAnalyticsOrder(bundle) + "-" + CA.GetAnalyticsOrder(level);
        }

        private static Dictionary<string, object> GetLevelData(int bundlePack, int bundle, int level)
        {
            // A new dictionary is built on each call, so LogTimeSpent can add levelUID without
            // changing the fields another event sends.
            return new Dictionary<string, object>
            {
                { "pack", bundlePack },
                { "bundle", bundle },
                { "level", level }
            };
        }

        public class SuccessFailedRatio : CA.AnalyticsAction<SuccessFailedRatio>
        {
            private static void LogAll(string result, int bundlePack, int bundle, int level)
            {
                // For pack 0, bundle 2, level 5 the label starts "Level 00-02-05. " and ends with
                // the result's label name.
                CA.AnalyticsLabelCustom.LogEvent(CategoryName, ActionName, GetLevelName(bundlePack, bundle, level) + ". " + result);
                // MicroAnalytics gets the result as its label and the level parts as separate
                // fields rather than as text.
                MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, result, GetLevelData(bundlePack, bundle, level));
            }

            public class Success : CA.AnalyticsLabel<Success>
            {
                public static void LogAll(int bundlePack, int bundle, int level)
                {
                    // This class's LabelName becomes the result text of both events.
                    SuccessFailedRatio.LogAll(LabelName, bundlePack, bundle, level);
                }
            }

            public class Failed : CA.AnalyticsLabel<Failed>
            {
                public static void LogAll(int bundlePack, int bundle, int level)
                {
                    SuccessFailedRatio.LogAll(LabelName, bundlePack, bundle, level);
                }
            }
        }

        public class LevelTimeSpentSuccess : CA.AnalyticsAction<LevelTimeSpentSuccess>
        {
            public static void LogAll(int bundlePack, int bundle, int level, string levelUID, int seconds)
            {
                LogTimeSpent(ActionName, bundlePack, bundle, level, levelUID, seconds);
            }
        }

        public class LevelTimeSpentFailed : CA.AnalyticsAction<LevelTimeSpentFailed>
        {
            public static void LogAll(int bundlePack, int bundle, int level, string levelUID, int seconds)
            {
                LogTimeSpent(ActionName, bundlePack, bundle, level, levelUID, seconds);
            }
        }

        /// <summary>
        /// CA gets a 10-second histogram per level; MicroAnalytics the seconds with the level UID.
        /// </summary>
        private static void LogTimeSpent(string actionName, int bundlePack, int bundle, int level, string levelUID, int seconds)
        {
            // A bucket size of 10 is passed with the raw seconds; the label is only the level name
            // with its trailing period and space.
            CA.AnalyticsLabelHistogram.LogEvent(CategoryName, actionName, 10, seconds, GetLevelName(bundlePack, bundle, level) + ". ");

            Dictionary<string, object> data = GetLevelData(bundlePack, bundle, level);
            // The UID goes into the fresh dictionary; the label sent is empty and the seconds go
            // as the value.
            data.Add("levelUID", levelUID);
            MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, actionName, string.Empty, seconds, data);
        }
    }
}
