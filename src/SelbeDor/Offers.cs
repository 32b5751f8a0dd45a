/*
 * Offer labels grouped under two actions. Each LogEvent calls the inherited two-argument LogEvent
 * with CategoryName and ActionName, and nothing is sent to MicroAnalytics.
 */
namespace SelbeDor
{
    public class Offers : CA.AnalyticsCategory<Offers>
    {
        public class PreInterstitial : CA.AnalyticsAction<PreInterstitial>
        {
            public class Displayed : CA.AnalyticsLabel<Displayed>
            {
                public static void LogEvent()
                {
                    // ActionName is passed as the second argument, whereas the onboarding labels
                    // pass LabelName there.
                    LogEvent(CategoryName, ActionName);
                }
            }
            public class ChosenAds : CA.AnalyticsLabel<ChosenAds>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);
                }
            }
            public class ChosenStore : CA.AnalyticsLabel<ChosenStore>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);
                }
            }
        }
        /// <summary>
        /// These labels follow the same pattern as PreInterstitial, with no value or extra data
        /// passed.
        /// </summary>
        public class BundlesScreenOffer : CA.AnalyticsAction<BundlesScreenOffer>
        {
            public class HintPack2 : CA.AnalyticsLabel<HintPack2>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);
                }
            }
            public class VideoHints : CA.AnalyticsLabel<VideoHints>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);
                }
            }
            public class VideoBrushes : CA.AnalyticsLabel<VideoBrushes>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);
                }
            }
        }
    }
}
