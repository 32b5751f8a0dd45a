namespace SelbeDor
{
    public class Economy : CA.AnalyticsCategory<Economy>
    {
        public class HintUsed : CA.AnalyticsAction<HintUsed>
        {
            /// <summary>
            /// The label is the kind of hint ("tutorial", "free", "regular", ...) and the value the
            /// hints left after this one (-1 where they are unlimited).
            /// </summary>
            public static void LogEvent(string hintKind, int hintsLeft)
            {
                CA.AnalyticsLabelCustom.LogEvent(CategoryName, ActionName, hintKind, hintsLeft);
            }
        }
    }
}
