/*
 * Transaction events: a one-dollar label logged to CA and MicroAnalytics, and an in-app purchase
 * whose levelsCompletedCount is logged per product as an Average and a Histogram through LogAll.
 */
namespace SelbeDor
{
    public class Transaction : CA.AnalyticsCategory<Transaction>
    {
        public class DollarsSpent : CA.AnalyticsAction<DollarsSpent>
        {
            public class OneDollarSpent : CA.AnalyticsLabel<OneDollarSpent>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);
                    // ActionName fills the MicroAnalytics action slot, where onboarding passes
                    // LabelName.
                    MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, string.Empty, null);
                }
            }
        }
        public class InApp : CA.AnalyticsAction<InApp>
        {
            private class Average : CA.AnalyticsLabelCustom
            {
                public static void LogEvent(string productName, int levelsCompletedCount)
                {
                    // The label text is the product name plus _Average, so "gems" gives
                    // "gems_Average".
                    LogEvent(CategoryName, ActionName, productName + "_Average", levelsCompletedCount);
                }
            }
            
            private class Histogram : CA.AnalyticsLabelHistogram
            {
                public static void LogEvent(string productName, int levelsCompletedCount)
                {
                    // The product name goes in the last argument, where the player-info histograms
                    // pass an empty string.
                    LogEvent(CategoryName, ActionName, 10, levelsCompletedCount, productName);
                }
            }
            
            public static void LogAll(string productName, int levelsCompletedCount)
            {
                Average.LogEvent(productName, levelsCompletedCount);
                Histogram.LogEvent(productName, levelsCompletedCount);
            }
        }
    }
}
