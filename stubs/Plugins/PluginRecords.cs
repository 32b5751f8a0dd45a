// Host side of the recording plugin stand-ins (not a vendor API): what the game handed to analytics, notifications, haptics and the TV check.
using System.Collections.Generic;

namespace EngineStandIn
{
    public static class PluginRecords
    {
        // Hits given to GoogleAnalyticsV4.LogEvent, in order.
        public static readonly List<EventHitBuilder> Hits = new List<EventHitBuilder>();

        // Other recorded calls as text, e.g. "GA.StartSession", "Haptic.ImpactLight", "TV.CheckForATVDevice".
        public static readonly List<string> Calls = new List<string>();

        // Local notifications scheduled and not cancelled.
        public static readonly List<AndroidNotificationBuilder> Notifications = new List<AndroidNotificationBuilder>();

        // Clears the records and the listeners of the package check and TV check.
        public static void Reset()
        {
            Hits.Clear();
            Calls.Clear();
            Notifications.Clear();
            AndroidNativeUtility.OnPackageCheckResult = null;
            TVAppController.DeviceTypeChecked = null;
        }
    }
}
