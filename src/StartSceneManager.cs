/*
 * Runs the start menu: it counts visits in a static session counter, sets up daily hints when not
 * on TV, and routes button clicks to the director, the options panel or the ranking service. On
 * every visit after the first, the intro animations are disabled and skipped to their end.
 * Leaderboards and achievements open directly when signed in. Otherwise a handler is subscribed
 * before login that opens the screen once authentication succeeds.
 */
using System.Collections.Generic;
using UnityEngine;

public class StartSceneManager : MonoBehaviour {
    /// <summary>
    /// Static, so it keeps counting across scene loads; the first Init makes it 1.
    /// </summary>
    public static int StartSceneVisitedInSessionCounter = 0;

    [SerializeField] private OptionsController optionsController;
    [SerializeField] private DailyHintsController dailyHintsController;
    [SerializeField] private List<BaseAnimation> animations;

    private IStartSceneDirector director;

    public virtual void Init(IStartSceneDirector director) {
        this.director = director;
        
        StartSceneVisitedInSessionCounter++;

        if (!PlatformRecognition.IsTV) {
            dailyHintsController.Init();
            dailyHintsController.CheckReward();
        }

        // Above 1 means the menu has already been shown this session; e.g. the second Init makes
        // it 2 and the intro is skipped.
        if (StartSceneVisitedInSessionCounter > 1) {
            animations.ForEach(x => {
                x.enabled = false;
                x.SkipToEnd();
            });   
        }
    }

    public virtual void OnOpenBundlesButtonClicked() {
        director.OpenBundlesScene();
        // Cleared after the director call, so the first-run flag stays set until the player first
        // opens bundles.
        DeviceStoredData.IsFirstGameRun = false;
    }

    public virtual void OnOptionsButtonClicked() {
        optionsController.Show();
    }

    public virtual void OnInappStoreButtonClicked() {
        director.OpenInappStoreScene();
    }

    public void OnRankingsButtonClicked() {
        
        Singleton<CAHelper>.Instance.TryReportOneTimeEvent(SelbeDor.Onboarding.FirstTimes.LeaderboardsVisited.LogEvent, "Onboarding.FirstTimes.LeaderboardsVisited");
        
        if (Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated) {
            Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.ShowLeaderboards();
        }
        else {
            // The handler unsubscribes only on a successful login or when this scene goes, so a
            // failed attempt leaves it listening, once, for a later success.
            JalvoVio.RankingCloudAdapter.OnAuthenticationChanged -= OnAuthenticatedRankings;
            JalvoVio.RankingCloudAdapter.OnAuthenticationChanged += OnAuthenticatedRankings;
            Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.Login();
        }
    }
    
    private void OnAuthenticatedRankings(bool isAuth) {
        if (isAuth) {
            Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.ShowLeaderboards();
            JalvoVio.RankingCloudAdapter.OnAuthenticationChanged -= OnAuthenticatedRankings;
        }
    }

    public void OnAchievementsButtonClicked() {
        if (Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated) {
            Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.ShowAchievements();
        }
        else {
            // Removed before adding, so repeated clicks before a login completes leave only one
            // subscription.
            JalvoVio.RankingCloudAdapter.OnAuthenticationChanged -= OnAuthenticatedAchievements;
            JalvoVio.RankingCloudAdapter.OnAuthenticationChanged += OnAuthenticatedAchievements;
            Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.Login();
        }
    }
    
    private void OnAuthenticatedAchievements(bool isAuth) {
        if (isAuth) {
            Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.ShowAchievements();
            JalvoVio.RankingCloudAdapter.OnAuthenticationChanged -= OnAuthenticatedAchievements;
        }
    }

    /// <summary>
    /// Drops both handlers so the static event no longer calls into this destroyed object.
    /// </summary>
    void OnDestroy() {
        JalvoVio.RankingCloudAdapter.OnAuthenticationChanged -= OnAuthenticatedRankings;
        JalvoVio.RankingCloudAdapter.OnAuthenticationChanged -= OnAuthenticatedAchievements;
    }
}
