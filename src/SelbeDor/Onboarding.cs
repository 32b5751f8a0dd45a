/*
 * First-time onboarding milestones, each reported twice: to the inherited CA LogEvent with
 * CategoryName and LabelName, and to MicroAnalytics with LabelName in the action slot, an empty
 * string and no extra data. Only AppStarted then calls PushAllEvents.
 */
using SelbeDor.MicroAnalytics;

namespace SelbeDor
{
    public class Onboarding : CA.AnalyticsCategory<Onboarding>
    {
        /// <summary>
        /// All milestones sit under this one action, and both calls use LabelName, never
        /// ActionName.
        /// </summary>
        public class FirstTimes : CA.AnalyticsAction<FirstTimes>
        {
            public class AppStarted : CA.AnalyticsLabel<AppStarted>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, LabelName);
                    // LabelName goes where other categories pass ActionName, so MicroAnalytics
                    // identifies the milestone by its label.
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, LabelName, string.Empty, null);
                    // This is called right after the app-start event is logged, while the other
                    // milestones here only log.
                    MicroAnalytics.MicroAnalytics.PushAllEvents();
                }
            }
            public class FirstLevelFinished : CA.AnalyticsLabel<FirstLevelFinished>
            {
                public static void LogEvent()
                {
                    // This makes the same pair of calls as AppStarted, without the push.
                    LogEvent(CategoryName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, LabelName, string.Empty, null);
                }
            }
            public class TutorialCompleted : CA.AnalyticsLabel<TutorialCompleted>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, LabelName, string.Empty, null);
                }
            }
            public class LeaderboardsVisited : CA.AnalyticsLabel<LeaderboardsVisited>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, LabelName, string.Empty, null);
                }
            }
            public class BundlePackScrolled : CA.AnalyticsLabel<BundlePackScrolled>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, LabelName, string.Empty, null);
                }
            }
            public class NotFirstBundlePackLevelPlayed : CA.AnalyticsLabel<NotFirstBundlePackLevelPlayed>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, LabelName, string.Empty, null);
                }
            }
            /// <summary>
            /// Each remaining milestone repeats this two-call pattern, so adding one means copying
            /// both calls.
            /// </summary>
            public class HintUsed : CA.AnalyticsLabel<HintUsed>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, LabelName, string.Empty, null);
                }
            }
            public class StoreVisited : CA.AnalyticsLabel<StoreVisited>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, LabelName);
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, LabelName, string.Empty, null);
                }
            }
        }
    }
}
