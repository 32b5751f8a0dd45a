/*
 * Player metrics logged through the CA pipeline, with some also sent to MicroAnalytics. Retention
 * and Engagement take label text that the caller supplies or that is built from the caller's
 * values, through AnalyticsLabelCustom. SessionTime and LevelsCompletedCount expose only LogAll,
 * which logs an Average and a Histogram together. SessionTime and SteeringTypes also send a
 * MicroAnalytics event, and SessionTime pushes right after.
 */
namespace SelbeDor
{
    public class PlayerInfo : CA.AnalyticsCategory<PlayerInfo>
    {
        public class Retention : CA.AnalyticsAction<Retention>
        {
            public class Days : CA.AnalyticsLabelCustom
            {
                public static void LogEvent(string daysCount)
                {
                    // daysCount is used as the label text exactly as given.
                    LogEvent(CategoryName, ActionName, daysCount);
                }
            }
        }
        public class Engagement : CA.AnalyticsAction<Engagement>
        {
            public class Cumulative : CA.AnalyticsLabelCustom
            {
                public static void LogEvent(int day, int secondsSpentInDay)
                {
                    // The label combines a prefix with GetAnalyticsOrder(day), and the seconds
                    // spent that day are passed as the value.
                    LogEvent(CategoryName, ActionName, "Cumulative. Day-" + CA.GetAnalyticsOrder(day), secondsSpentInDay);
                }
            }
            public class Separate : CA.AnalyticsLabelCustom
            {
                public static void LogEvent(int day, int secondsSpentInDay)
                {
                    // This differs from Cumulative only in the Separate prefix, which keeps the
                    // two series apart.
                    LogEvent(CategoryName, ActionName, "Separate. Day-" + CA.GetAnalyticsOrder(day), secondsSpentInDay);
                }
            }
        }
        public class Gameplay : CA.AnalyticsAction<Gameplay>
        {
            public class SessionTime : CA.AnalyticsLabel<SessionTime>
            {
                /// <summary>
                /// Being private, it is reached only through LogAll, which keeps the average and
                /// the histogram in step.
                /// </summary>
                private class Average : CA.AnalyticsLabel<Average>
                {
                    public static void LogEvent(int value)
                    {
                        LogEvent(CategoryName, ActionName, value);
                    }
                }
                
                private class Histogram : CA.AnalyticsLabelHistogram
                {
                    public static void LogEvent(int value)
                    {
                        // The last argument is empty here, while the in-app histogram passes the
                        // product name there.
                        LogEvent(CategoryName, ActionName, 10, value, string.Empty);
                    }
                }
                
                public static void LogAll(int value)
                {
                    // The order is CA average, CA histogram, the MicroAnalytics event, then a
                    // push.
                    Average.LogEvent(value);
                    Histogram.LogEvent(value);

                    // The session time goes to MicroAnalytics under the key SessionTime, with the
                    // label name as the action.
                    var eventData = new System.Collections.Generic.Dictionary<string, System.Object> { { "SessionTime", value } };
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, LabelName, string.Empty, eventData);
                    // This pushes right after logging, as AppStarted does.
                    MicroAnalytics.MicroAnalytics.PushAllEvents();
                }
            }
        }
        public class TimeRatio : CA.AnalyticsAction<TimeRatio>
        {
            public class GameplayTimeToTotalTime : CA.AnalyticsLabel<GameplayTimeToTotalTime>
            {
                public static void LogEvent(int value)
                {
                    LogEvent(CategoryName, ActionName, value);
                }
            }
        }
        public class LevelsCompleted : CA.AnalyticsAction<LevelsCompleted>
        {
            public class LevelsCompletedCount : CA.AnalyticsLabel<LevelsCompletedCount>
            {
                private class Average : CA.AnalyticsLabel<Average>
                {
                    public static void LogEvent(int value)
                    {
                        LogEvent(CategoryName, ActionName, value);
                    }
                }
                
                private class Histogram : CA.AnalyticsLabelHistogram
                {
                    public static void LogEvent(int value)
                    {
                        LogEvent(CategoryName, ActionName, 10, value, string.Empty);
                    }
                }
                
                /// <summary>
                /// Unlike SessionTime.LogAll, this sends nothing to MicroAnalytics.
                /// </summary>
                public static void LogAll(int value)
                {
                    Average.LogEvent(value);
                    Histogram.LogEvent(value);
                }
            }
        }
        public class Steering : CA.AnalyticsAction<Steering>
        {
            public class SteeringTypes : CA.AnalyticsLabel<SteeringTypes>
            {
                public static void LogEvent(int levelID, int swipes, int dotsLinking, int dotsClicking, int correctSwipes, int incorrectSwipes)
                {
                    // Six per-level counters keyed by their parameter names. This label goes only
                    // to MicroAnalytics, with no CA call.
                    var eventData = new System.Collections.Generic.Dictionary<string, System.Object>
                    {
                        { "levelID", levelID },
                        { "swipes", swipes },
                        { "dotsLinking", dotsLinking },
                        { "dotsClicking", dotsClicking },
                        { "correctSwipes", correctSwipes },
                        { "incorrectSwipes", incorrectSwipes }
                    };

                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, LabelName, string.Empty, eventData);
                }
            }
        }
    }
}
