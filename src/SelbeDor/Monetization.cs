/*
 * Monetization events sent only to MicroAnalytics, each passing the category name, the action
 * name, an empty string and either a dictionary of extra fields or null.
 */
using System.Collections.Generic;
using SelbeDor.MicroAnalytics;

namespace SelbeDor
{
    public class Monetization : CA.AnalyticsCategory<Monetization>
    {
        public class MoneySpent : CA.AnalyticsAction<MoneySpent>
        {
            public static void LogEvent(string productName, float amount)
            {
                // The keys product and amount carry the purchase details, and amount goes into the
                // dictionary as a float.
                var customJson = new Dictionary<string, System.Object>
                {
                    {"product", productName},
                    {"amount", amount}
                };

                // No CA LogEvent is called here, unlike the onboarding and transaction events.
                MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, string.Empty, customJson);
            }
        }

        public class InterstitialWatched : CA.AnalyticsAction<InterstitialWatched>
        {
            public static void LogEvent()
            {
               MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, string.Empty, null);
            }
        }

        public class InterstitialFailedToWatch : CA.AnalyticsAction<InterstitialFailedToWatch>
        {
            public static void LogEvent()
            {
               MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, string.Empty, null);
            }
        }

        public class RewardedAdWatched : CA.AnalyticsAction<RewardedAdWatched>
        {
            public static void LogEvent(string offer)
            {
                // offer is the only extra field for this event.
                var customJson = new Dictionary<string, System.Object>
                {
                    {"offer", offer}
                };

                MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, string.Empty, customJson);
            }
        }
    }
}
