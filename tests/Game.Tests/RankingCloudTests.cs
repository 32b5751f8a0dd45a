using System;
using EngineStandIn;
using JalvoVio;
using UnityEngine;
using Xunit;

public class RankingCloudTests : GameTest
{
    public RankingCloudTests()
    {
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
        RemoteConfigWorld.Set(go.AddComponent<ScenesDirector>(), "sceneLoader", go.AddComponent<SceneLoader>());
        Host.Step();
    }

    static void SolveLevels(int pack, int bundle, int from, int to)
    {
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
        Assert.Equal(0, PlayerPrefs.GetInt("LoggedOut", -1));

        SocialHost.SignInSucceeds = false;
        StartScenesDirector();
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
        Assert.Equal(tutorialLevels - 1, SocialHost.Scores["Levels"]);
        Assert.False(SocialHost.Achievements.ContainsKey("TutorialCompleted"));

        SolveLevels(0, 0, tutorialLevels - 1, tutorialLevels);
        leaderboards.TryReportScoreToLeaderboards();
        achievements.TryReportAchievements();
        Assert.Equal(tutorialLevels, SocialHost.Scores["Levels"]);
        Assert.Equal(100d, SocialHost.Achievements["TutorialCompleted"]);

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
        Host.SendApplicationPause(true);
        Host.Step(10);
        Assert.NotNull(SavedGamesHost.Get("SaveGame"));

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
        adapter.p_savedGamesInstance.SaveGame("mine", (newer, older) => newer);
        Host.Step(10);
        Assert.Null(SavedGamesHost.Get("SaveGame"));

        adapter.p_rankingInstance.Login();
        Host.Step(10);
        Assert.Equal("mine", RankingCloudHelpers.Base64Decode(SavedGamesHost.Get("SaveGame").stringData));
    }

    [Fact]
    public void ConflictKeepsTheNewerSave()
    {
        RankingCloudAdapter adapter = Globals();
        adapter.p_rankingInstance.Login();
        SolveLevels(0, 1, 0, 1);
        PrefsDataFacade.Instance.SaveGameStateCloud();
        Host.Step(5);
        string first = SavedGamesHost.Get("SaveGame").stringData;
        SolveLevels(0, 1, 1, 2);
        long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        SavedGamesHost.ConflictOnNextSave(first, now - 60000);
        PrefsDataFacade.Instance.SaveGameStateCloud();
        Host.Step(5);
        string mine = SavedGamesHost.Get("SaveGame").stringData;
        PrefsDataFacade.Instance.SaveGameStateCloud();
        Host.Step(5);
        Assert.Equal(SavedGamesHost.Get("SaveGame").stringData, mine);

        SavedGamesHost.ConflictOnNextSave(first, now + 60000);
        PrefsDataFacade.Instance.SaveGameStateCloud();
        Host.Step(5);
        Assert.Equal(first, SavedGamesHost.Get("SaveGame").stringData);
    }

    [Fact]
    public void LeavingTheAppSchedulesNotificationsFromTheStoredDate()
    {
        LocalNotificationAdapter notifications = new GameObject("Notifications").AddComponent<LocalNotificationAdapter>();
        RemoteConfigWorld.Set(notifications, "notificationTitle", "NOTIFICATION_TITLE");
        RemoteConfigWorld.Set(notifications, "hintNotificationText", "NOTIFICATION_HINT");
        RemoteConfigWorld.Set(notifications, "fuelNotificationText", "NOTIFICATION_FUEL");
        notifications.ScheduleDailyHintNotification(3600);

        Host.SendApplicationPause(true);

        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, PluginRecords.Notifications.ConvertAll(n => n.Id));
        int[] days = { 1, 2, 3, 5, 7, 14 };
        for (int i = 0; i < days.Length; i++)
        {
            Assert.InRange(PluginRecords.Notifications[i].Time, 3598 + (days[i] - 1) * 86400, 3600 + (days[i] - 1) * 86400);
        }
        Assert.Equal("Puzzles are waiting", PluginRecords.Notifications[0].Title);
        Assert.Equal("Your free hint is ready", PluginRecords.Notifications[0].Message);
    }
}
