/*
 * Checks what the game's analytics send. Logged events must reach the Google Analytics plugin
 * records with category, action, label, value and custom fields. App start, retention and
 * engagement must be reported from the install time and not repeated after a restart. Event packs
 * queued in PlayerPrefs must be uploaded to a local AnalyticsServer and dropped only after it
 * accepts them. Remote sets the remote config and Globals builds the game's singletons before each
 * scenario; RunUntil and Host.RunSeconds advance the host so timed work runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EngineStandIn;
using UnityEngine;
using Xunit;
using static RemoteConfigWorld;

public class AnalyticsTests : GameTest
{
    /// <summary>
    /// Gives the labels of the matching hits in the order they were recorded, or an empty list when
    /// none match.
    /// </summary>
    static List<string> Labels(string category, string action)
    {
        return PluginRecords.Hits.Where(h => h.Category == category && h.Action == action).Select(h => h.Label).ToList();
    }

    [Fact]
    public void LoggedEventsReachGoogleAnalyticsWithTheFieldsTheCodeBuilds()
    {
        // The remote experiment key and container version are expected back as custom dimension 1
        // and custom metric 1, the number as the string "12".
        Remote("{\"expKey\":\"exp-B\",\"Container Version\":12}");
        Globals();

        SelbeDor.Economy.HintUsed.LogEvent("regular", 4);
        SelbeDor.LevelsPerformance.LevelTimeSpentSuccess.LogAll(0, 1, 2, "uid", 23);
        CAHelper.Instance.ReportDollarsSpent(2);

        EventHitBuilder hint = PluginRecords.Hits[0];
        Assert.Equal(("Economy", "HintUsed", "regular", 4L), (hint.Category, hint.Action, hint.Label, hint.Value));
        Assert.Equal("exp-B", hint.CustomDimensions[1]);
        Assert.Equal("12", hint.CustomMetrics[1]);
        EventHitBuilder time = PluginRecords.Hits[1];
        // Worked case: ids 0, 1, 2 become "00-01-02" and a time of 23 falls into the bucket "20 -
        // 29", while the raw 23 is the event value.
        Assert.Equal(("LevelsPerformance", "LevelTimeSpentSuccess", "Level 00-01-02. Histogram.02.   20 - 29", 23L), (time.Category, time.Action, time.Label, time.Value));
        // Two dollars spent give two OneDollarSpent hits, one per dollar.
        Assert.Equal(new[] { "OneDollarSpent", "OneDollarSpent" }, Labels("Transaction", "DollarsSpent"));
    }

    [Fact]
    public void AppStartIsReportedOncePerDeviceAndRetentionDaysCountFromTheInstall()
    {
        Remote("{}");
        Globals();
        // An install three days ago yields Retention labels 0 through 3, and Engagement pairs of
        // Separate and Cumulative for days 0 to 2.
        DeviceStoredData.InstallTime = DateTime.Now.AddDays(-3);
        new GameObject("counter").AddComponent<TimeCounterAndRetentionReporter>();
        Host.RunSeconds(1.1f);

        Assert.Equal(new[] { "AppStarted" }, Labels("Onboarding", "AppStarted"));
        Assert.Equal(new[] { "0", "1", "2", "3" }, Labels("PlayerInfo", "Retention"));
        Assert.Equal(new[] { "Separate. Day-00", "Cumulative. Day-00", "Separate. Day-01", "Cumulative. Day-01", "Separate. Day-02", "Cumulative. Day-02" }, Labels("PlayerInfo", "Engagement"));

        // After a restart on the same device, neither AppStarted nor Retention may be sent again;
        // the last-online time and focus event lead to level, gameplay and session reports
        // instead.
        Restart();
        UseDb(Bundle(2));
        // The timestamp is stored in DateTime.ToString's current-culture format.
        PlayerPrefs.SetString("TIME_COUNTER_LAST_TIME_ONLINE", DateTime.Now.AddMinutes(-11).ToString());
        new GameObject("counter").AddComponent<TimeCounterAndRetentionReporter>();
        Host.SendApplicationFocus(true);
        Host.RunSeconds(1.1f);
        Assert.Empty(Labels("Onboarding", "AppStarted"));
        Assert.Empty(Labels("PlayerInfo", "Retention"));
        Assert.Equal(new[] { "Average", "Histogram.00.   0 - 9" }, Labels("PlayerInfo", "LevelsCompleted"));
        Assert.Equal("Average", Labels("PlayerInfo", "Gameplay")[0]);
        Assert.Contains("GA.StartSession", PluginRecords.Calls);
    }

    [Fact]
    public void EventPacksQueuedInPlayerPrefsAreUploadedAndDroppedOnlyOnceTheServerAcceptsThem()
    {
        using AnalyticsServer server = new AnalyticsServer();
        Remote("{\"MA_Enable\":true,\"MA_URL\":\"" + server.BaseUrl + "events\",\"MA_PacksLimit\":10,\"MA_SendTimeSpan\":3600}");
        Globals();

        SelbeDor.Onboarding.FirstTimes.AppStarted.LogEvent();
        // The event is first queued in PlayerPrefs under the pack key and removed only after the
        // upload.
        Assert.Contains("AppStarted", PlayerPrefs.GetString("MICROANALYTICS_PACK_1"));
        RunUntil(() => !PlayerPrefs.HasKey("MICROANALYTICS_PACK_1"));
        Assert.Contains("\"action\":\"AppStarted\"", Assert.Single(server.Packs));

        // With the server answering 500, the second pack must stay in PlayerPrefs even five
        // seconds after the failed request.
        server.FailWith = 500;
        SelbeDor.Onboarding.FirstTimes.AppStarted.LogEvent();
        RunUntil(() => server.Requests == 2);
        Host.RunSeconds(5);
        Assert.True(PlayerPrefs.HasKey("MICROANALYTICS_PACK_2"));

        // Once the server accepts again, the queued pack is sent and only then its key deleted.
        server.FailWith = 0;
        RunUntil(() => server.Packs.Count == 2);
        RunUntil(() => !PlayerPrefs.HasKey("MICROANALYTICS_PACK_2"));
        Assert.False(PlayerPrefs.HasKey("MICROANALYTICS_PACK_2"));
    }
}
