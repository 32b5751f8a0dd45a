/*
 * Tests sign-in, leaderboard and achievement reporting, cloud saving and merging, the ranking
 * command queue and local notifications, against scripted social and saved-games hosts. Globals
 * sets up the shared singletons and a fresh adapter for each test. The helpers solve levels, build
 * one device's progress, and have another device save to the cloud so a later sign-in can load and
 * merge that save. SocialHost, SavedGamesHost and Host are shared state that the tests steer
 * through sign-in outcome, failing or conflicting saves, frame steps and resets, so the order of
 * calls within a test matters. A nested queue subclass records what the ranking queue sends as its
 * connection changes.
 */
using System;
using System.Collections.Generic;
using EngineStandIn;
using JalvoVio;
using UnityEngine;
using Xunit;

public class RankingCloudTests : GameTest
{
    public RankingCloudTests()
    {
        // xUnit creates a new instance per test, so the adapter's static authentication callback
        // is reset to a do-nothing handler before every test.
        RankingCloudAdapter.OnAuthenticationChanged = isLoggedIn => { };
    }

    // The global singletons, then the ranking/cloud adapter.
    static RankingCloudAdapter Globals()
    {
        RemoteConfigWorld.Globals();
        return new GameObject("RankingCloudAdapter").AddComponent<RankingCloudAdapter>();
    }

    static void StartScenesDirector()
    {
        GameObject go = new GameObject("ScenesDirector");
        // The director gets its scene loader before the step that starts it, and that start is
        // what attempts the sign-in the first test checks.
        RemoteConfigWorld.Set(go.AddComponent<ScenesDirector>(), "sceneLoader", go.AddComponent<SceneLoader>());
        Host.Step();
    }

    static void SolveLevels(int pack, int bundle, int from, int to)
    {
        // The upper bound is exclusive: (0, 0, 0, n - 1) solves every tutorial level except the
        // last, each with a single-point path.
        for (int i = from; i < to; i++)
        {
            PrefsDataFacade.Instance.UnlockLevel(pack, bundle, i, new System.Collections.Generic.List<Vector2> { Vector2.zero });
        }
    }

    [Fact]
    public void StartSignsInUnlessThePlayerLoggedOut()
    {
        RankingCloudAdapter adapter = Globals();
        StartScenesDirector();
        Assert.True(adapter.p_rankingInstance.p_IsAuthenticated);
        // A successful sign-in writes LoggedOut as 0; the -1 default would show the key was never
        // written.
        Assert.Equal(0, PlayerPrefs.GetInt("LoggedOut", -1));

        SocialHost.SignInSucceeds = false;
        StartScenesDirector();
        // A failed sign-in records the player as logged out, and the next start then skips sign-in
        // even though it would now succeed.
        Assert.Equal(1, PlayerPrefs.GetInt("LoggedOut"));

        SocialHost.SignInSucceeds = true;
        StartScenesDirector();
        Assert.False(adapter.p_rankingInstance.p_IsAuthenticated);
    }

    [Fact]
    public void WinReportsUnlockedLevelsAndTheTutorialAchievementOnceItsBundleIsComplete()
    {
        RankingCloudAdapter adapter = Globals();
        adapter.p_rankingInstance.Login();
        int tutorialLevels = DBs.BundlePackInfosDB.BundlePackInfos[0].BundleInfos[0].LevelsInfo.Levels.Count;
        SolveLevels(0, 0, 0, tutorialLevels - 1);
        LeaderboardsControl leaderboards = new LeaderboardsControl();
        AchievementsControl achievements = new AchievementsControl();

        leaderboards.TryReportScoreToLeaderboards();
        achievements.TryReportAchievements();
        // The leaderboard gets the count of solved levels, but the achievement waits until the
        // whole tutorial bundle is solved.
        Assert.Equal(tutorialLevels - 1, SocialHost.Scores["Levels"]);
        Assert.False(SocialHost.Achievements.ContainsKey("TutorialCompleted"));

        SolveLevels(0, 0, tutorialLevels - 1, tutorialLevels);
        leaderboards.TryReportScoreToLeaderboards();
        achievements.TryReportAchievements();
        Assert.Equal(tutorialLevels, SocialHost.Scores["Levels"]);
        Assert.Equal(100d, SocialHost.Achievements["TutorialCompleted"]);

        // Clearing the records and reporting again shows the achievement is not sent a second
        // time.
        SocialHost.Achievements.Clear();
        achievements.TryReportAchievements();
        Assert.Empty(SocialHost.Achievements);
    }

    [Fact]
    public void StartScreenButtonsShowRankingsAndAchievementsOnceSignedIn()
    {
        Globals();
        StartSceneManager start = new GameObject("StartSceneManager").AddComponent<StartSceneManager>();

        SocialHost.SignInSucceeds = false;
        // Nothing is shown while sign-in fails; after the second click succeeds, the host has
        // shown leaderboards and then achievements.
        start.OnRankingsButtonClicked();
        Assert.Empty(SocialHost.Shown);

        SocialHost.SignInSucceeds = true;
        start.OnAchievementsButtonClicked();
        Assert.Equal(new[] { "leaderboards", "achievements" }, SocialHost.Shown);
    }

    [Fact]
    public void ProgressIsSavedToTheCloudAndLoadedOnAnotherDevice()
    {
        RankingCloudAdapter adapter = Globals();
        adapter.p_rankingInstance.Login();
        SolveLevels(0, 1, 0, 2);
        PrefsDataFacade.Instance.AddHints(3);
        int hints = PrefsDataFacade.Instance.GetHintsCount();
        // Pausing the app starts the cloud save; ten steps let it finish.
        Host.SendApplicationPause(true);
        Host.Step(10);
        Assert.NotNull(SavedGamesHost.Get("SaveGame"));

        // The reset clears local progress, so the next sign-in acts as a second device that must
        // restore the solved level and the hint count from the cloud.
        Host.Reset();
        adapter = Globals();
        Assert.False(PrefsDataFacade.Instance.IsLevelCompleted(0, 1, 1));
        adapter.p_rankingInstance.Login();
        Host.Step(10);
        Assert.True(PrefsDataFacade.Instance.IsLevelCompleted(0, 1, 1));
        Assert.Equal(hints, PrefsDataFacade.Instance.GetHintsCount());
    }

    [Fact]
    public void SavedGamesWaitUntilSignedIn()
    {
        RankingCloudAdapter adapter = Globals();
        // A save requested before sign-in is held rather than dropped, and it is written once
        // Login succeeds.
        adapter.p_savedGamesInstance.SaveGame("mine", (newer, older) => newer);
        Host.Step(10);
        Assert.Null(SavedGamesHost.Get("SaveGame"));

        adapter.p_rankingInstance.Login();
        Host.Step(10);
        Assert.Equal("mine", RankingCloudHelpers.Base64Decode(SavedGamesHost.Get("SaveGame").stringData));
    }

    [Fact]
    public void ASaveThatFailsToStartDoesNotHoldBackTheNextSave()
    {
        RankingCloudAdapter adapter = Globals();
        adapter.p_rankingInstance.Login();
        // The first save fails to start; the second must still be written instead of waiting on
        // it.
        SavedGamesHost.FailNextSave();
        adapter.p_savedGamesInstance.SaveGame("first", (newer, older) => newer);
        adapter.p_savedGamesInstance.SaveGame("second", (newer, older) => newer);
        Host.Step(10);
        Assert.Equal("second", RankingCloudHelpers.Base64Decode(SavedGamesHost.Get("SaveGame").stringData));
    }

    // A ranking backend on the quota queue: records what it is sent; the test sets its connection.
    class QueuedRanking : JalvoVio.Internal.RC.RankingCommandQueue
    {
        public bool connected = true;
        public List<string> sent = new List<string>();
        /// <summary>
        /// Queues either a login or a score report of 1 for the Levels leaderboard.
        /// </summary>
        public void Queue(bool login) { QueueMethod(login ? CommandType.Login : CommandType.ReportScore, "Levels", "1"); }
        protected override void QConnect() { sent.Add("Login"); }
        protected override void QDisconnect() { }
        protected override void QSubmitScore(string leaderboardId, long scores) { sent.Add("Score"); }
        protected override void QShowLeaderboard(string leaderboardId) { }
        protected override void QShowLeaderboardsUI() { }
        protected override void QUpdateRankings() { }
        protected override void QUpdateRanking(string leaderboardId) { }
        protected override void QShowAchievements() { }
        protected override void QAchievementIncrement(string achievementId, int numSteps) { }
        protected override void QAchievementUnlock(string achievementId) { }
        protected override void QAchievementReveal(string achievementId) { }
        protected override void QLoadAchievements() { }
        protected override bool IsApiConnected() { return connected; }
    }

    [Fact]
    public void RankingQueueLogsInAgainWhenTheConnectionDropsWithScoresInFlight()
    {
        QueuedRanking ranking = new GameObject("Ranking").AddComponent<QueuedRanking>();
        ranking.Queue(false);
        ranking.Queue(false);
        // Both scores go out while connected; once the connection drops, the queued login must
        // still be sent, so the record ends Score, Score, Login.
        Host.RunSeconds(0.5f);
        ranking.connected = false;
        ranking.Queue(true);
        Host.RunSeconds(3);
        Assert.Equal(new[] { "Score", "Score", "Login" }, ranking.sent);
    }

    /// <summary>
    /// Two different paths, so the merged result shows which device's solution each level kept.
    /// </summary>
    static readonly List<Vector2> PathA = new List<Vector2> { new Vector2(0, 0), new Vector2(1, 0) };
    static readonly List<Vector2> PathB = new List<Vector2> { new Vector2(0, 0), new Vector2(0, 1) };

    // One device's progress: pack 0 levels as (bundle, level), each solved with the path.
    static void Progress(List<Vector2> path, IAPProduct product, int hints, int fuel, params (int, int)[] levels)
    {
        PrefsDataFacade facade = PrefsDataFacade.Instance;
        foreach ((int bundle, int level) in levels)
        {
            facade.UnlockLevel(0, bundle, level, path);
        }
        InAppGranter.GrantInapp(product, true);
        // Hints and fuel are set to totals by adding the difference from the current amount, e.g.
        // 9 hints from a current 3 adds 6.
        facade.AddHints(hints - facade.GetHintsCount());
        facade.AddFuel(fuel - facade.GetFuelAmount());
    }

    // Another device saves its progress to the cloud; a fresh world follows.
    static void OtherDeviceSaves()
    {
        Globals().p_rankingInstance.Login();
        // The other device solves 0-1-0 and 0-1-1 with PathB, buys the per-level hint and ends
        // with 9 hints and 25 fuel.
        Progress(PathB, IAPProduct.HintPerLevel, 9, 25, (1, 0), (1, 1));
        Host.SendApplicationPause(true);
        Host.Step(10);
        Host.Reset();
    }

    // A fresh device signs in and loads the cloud save.
    static void FreshDeviceLoads()
    {
        Host.Reset();
        Globals().p_rankingInstance.Login();
        Host.Step(10);
    }

    // Both devices' progress, 0-1-0 (solved on both) with PathA.
    static void AssertCombined()
    {
        PrefsDataFacade facade = PrefsDataFacade.Instance;
        // 0-1-0, solved on both devices, keeps this device's PathA; 0-1-1 keeps the other device's
        // PathB, and 0-2-0 was solved only here.
        Assert.Equal(PathA, facade.GetLevelSolution(0, 1, 0));
        Assert.Equal(PathB, facade.GetLevelSolution(0, 1, 1));
        Assert.Equal(PathA, facade.GetLevelSolution(0, 2, 0));
        // Purchases from both devices are kept.
        Assert.True(facade.WasIAPBought(IAPProduct.HintPerLevel) && facade.WasIAPBought(IAPProduct.UnlimitedHints));
        // Hints 15 (here) over 9 (other) and fuel 25 (other) over 20 (here) each take the larger
        // of the two devices' totals.
        Assert.Equal(15, facade.GetHintsCount());
        Assert.Equal(1, facade.GetFreeHintsCount());
        Assert.Equal(25, facade.GetFuelAmount());
    }

    [Fact]
    public void LoadCombinesTheCloudSaveWithThisDevicesProgressAndSavesItBack()
    {
        OtherDeviceSaves();
        RankingCloudAdapter adapter = Globals();
        Progress(PathA, IAPProduct.UnlimitedHints, 15, 20, (2, 0), (1, 0));
        InAppGranter.GrantInapp(IAPProduct.HintPerLevel, true);
        adapter.p_rankingInstance.Login();
        Host.Step(10);
        AssertCombined();
        // Loading on a fresh device then shows the combined state was saved back to the cloud.
        FreshDeviceLoads();
        AssertCombined();

        // The free hint per level bought on the other device is given at this device's level start.
        Host.Reset(Application.persistentDataPath);
        LevelsScene scene = LevelsScene.Open();
        StoreWorld.StartLevel(scene, 0, 1);
        Assert.Equal(1, scene.Director.FreeHintsCount);
    }

    [Fact]
    public void ConflictCombinesBothSavesTheNewerAsTheBase()
    {
        OtherDeviceSaves();
        string older = SavedGamesHost.Get("SaveGame").stringData;
        SavedGamesHost.Reset();
        Globals().p_rankingInstance.Login();
        Progress(PathA, IAPProduct.UnlimitedHints, 15, 20, (2, 0), (1, 0));
        // The conflicting cloud copy is the other device's save, stamped 60000 ms (one minute) in
        // the past, so this device's save is the newer base.
        SavedGamesHost.ConflictOnNextSave(older, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 60000);
        Host.SendApplicationPause(true);
        Host.Step(10);
        FreshDeviceLoads();
        AssertCombined();
    }

    [Fact]
    public void LeavingTheAppSchedulesNotificationsFromTheStoredDate()
    {
        LocalNotificationAdapter notifications = new GameObject("Notifications").AddComponent<LocalNotificationAdapter>();
        RemoteConfigWorld.Set(notifications, "notificationTitle", "NOTIFICATION_TITLE");
        RemoteConfigWorld.Set(notifications, "hintNotificationText", "NOTIFICATION_HINT");
        RemoteConfigWorld.Set(notifications, "fuelNotificationText", "NOTIFICATION_FUEL");
        // The first notification is due 3600 seconds from now.
        notifications.ScheduleDailyHintNotification(3600);

        Host.SendApplicationPause(true);

        // Pausing the app schedules six notifications with ids 1 to 6.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, PluginRecords.Notifications.ConvertAll(n => n.Id));
        int[] days = { 1, 2, 3, 5, 7, 14 };
        for (int i = 0; i < days.Length; i++)
        {
            // Each is due at the first delay plus whole days, e.g. day 2 at 3600 + 86400 = 90000
            // s; the lower bound allows two seconds of elapsed time.
            Assert.InRange(PluginRecords.Notifications[i].Time, 3598 + (days[i] - 1) * 86400, 3600 + (days[i] - 1) * 86400);
        }
        // Title and message are the texts shown for the keys set above, not the keys themselves.
        Assert.Equal("Puzzles are waiting", PluginRecords.Notifications[0].Title);
        Assert.Equal("Your free hint is ready", PluginRecords.Notifications[0].Message);
    }
}
