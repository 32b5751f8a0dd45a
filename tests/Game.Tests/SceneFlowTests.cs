/*
 * Drives whole launches. Launch applies remote settings, installs a hook that builds each scene's
 * objects by name as it loads, and loads the director scene. The hook stores the levels scene, the
 * start manager and the cross-promotion manager in fields that tests poll with RunUntil. A local
 * AnalyticsServer answers network calls and is disposed with the test. Dispose also resets the
 * static OnEnter callbacks, because statics outlive the test.
 */
using System.Collections.Generic;
using EngineStandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static StoreWorld;

/// <summary>
/// The scenes following each other as ScenesDirector leads them, from the first scene on; each
/// scene's objects are built by the scene-load hook.
/// </summary>
public class SceneFlowTests : GameTest
{
    readonly AnalyticsServer server = new AnalyticsServer();
    LevelsScene levels;
    StartSceneManager start;
    CrossPromotionManager promotion;

    public override void Dispose()
    {
        server.Dispose();
        GenericSceneInitializer<LoadingSceneInitializer, ILoadingSceneDirector, LoadingSceneManager>.OnEnter = a => { };
        GenericSceneInitializer<StartSceneInitializer, IStartSceneDirector, StartSceneManager>.OnEnter = a => { };
        GenericSceneInitializer<InappStoreSceneInitializer, IInappStoreSceneDirector, InappStoreSceneManager>.OnEnter = a => { };
        LevelsSceneInitializer.OnEnter = (a, b, c) => { };
        base.Dispose();
    }

    void Launch(params (string key, object value)[] settings)
    {
        // The visit counter is static, so it is zeroed for each launch; the back-navigation test
        // expects exactly 2 visits.
        StartSceneManager.StartSceneVisitedInSessionCounter = 0;
        Settings(false, settings);
        // Each branch builds its root inactive, wires private fields and then activates it, so the
        // initializer finds its manager set when it wakes.
        Host.SceneLoading = (scene, mode) =>
        {
            if (scene == SceneNames.SCENES_DIRECTOR_SCENE)
            {
                // The director scene is built against the local server's address.
                FirstScene.Build(server.BaseUrl);
            }
            else if (scene == SceneNames.LOADING_SCENE)
            {
                GameObject root = Inactive(scene);
                var manager = Set(root.AddComponent<LoadingSceneManager>(), ("fadeoutSplashAnimation", Fade(root, "Splash")), ("fadeoutTextAnimation", Fade(root, "Text")));
                Set(root.AddComponent<LoadingSceneInitializer>(), ("manager", manager));
                root.SetActive(true);
            }
            else if (scene == SceneNames.LEVELS_SCENE)
            {
                levels = LevelsScene.Load();
            }
            else if (scene == SceneNames.START_SCENE)
            {
                GameObject root = Inactive(scene);
                var daily = Add<DailyHintsController>(root, "DailyHints", ("holder", Child(root, "Holder")),
                    ("buttonText", Add<Text>(root, "ButtonText")), ("scarfText", Add<Text>(root, "ScarfText")));
                start = Set(root.AddComponent<StartSceneManager>(), ("dailyHintsController", daily), ("animations", new List<BaseAnimation>()));
                Set(root.AddComponent<StartSceneInitializer>(), ("manager", start));
                root.SetActive(true);
            }
            else if (scene == SceneNames.INAPP_STORE_SCENE)
            {
                StoreScene();
            }
            else if (scene == SceneNames.CROSS_PROMOTION_SCENE)
            {
                GameObject root = Inactive(scene);
                promotion = Set(root.AddComponent<CrossPromotionManager>(), ("panel", Child(root, "Panel")));
                var manager = Set(root.AddComponent<CrossPromotionSceneManager>(), ("crossPromotionManager", promotion));
                Set(root.AddComponent<CrossPromotionSceneInitializer>(), ("manager", manager));
                root.SetActive(true);
            }
        };
        SceneManager.LoadScene(SceneNames.SCENES_DIRECTOR_SCENE);
    }

    static BaseAnimation Fade(GameObject root, string name)
    {
        GameObject go = Child(root, name);
        go.AddComponent<CanvasGroup>();
        // The curve takes alpha from 1 to 0 over 0.5 s, and startOnEnable false keeps it from
        // playing when the root activates.
        var fade = Set(go.AddComponent<CanvasGroupAlphaAnimation>(), ("alphaCurve", new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f))));
        fade.startOnEnable = false;
        fade.duration = 0.5f;
        return fade;
    }

    /// <summary>
    /// A canvas counts as visible only at alpha exactly 1, so a fade still in progress reads as
    /// hidden.
    /// </summary>
    static bool Visible(Component c, string canvasField) => ((CanvasGroup)LevelsScene.Field(c, canvasField)).alpha == 1f;

    [Fact]
    public void FirstRunGoesFromLoadingStraightIntoTheFirstTutorialLevel()
    {
        Launch();
        // Waits first for the director canvas to be fully shown, then for the gameplay state. The
        // scene list then shows the director and levels scenes with no start scene.
        LevelsScene.RunUntil(() => levels != null && Visible(levels.Director, "canvasGroup"));
        var state = (GameStateController)LevelsScene.Field(levels.Director, "gameStateController");
        LevelsScene.RunUntil(() => state.CurrentGameState == CurrentGameState.InGameplay);

        Assert.Equal(new[] { SceneNames.SCENES_DIRECTOR_SCENE, SceneNames.LEVELS_SCENE }, Host.LoadedScenes);
        Assert.True(LevelSelector.IsInTutorial);
        Assert.Equal(0, levels.Get<Gallery>().CurrentLevel.IndexInbundle);
        Assert.False(Visible(levels.Bundles, "bundlesCanvasGroup"));
        Assert.False(DeviceStoredData.IsFirstGameRun);
        Assert.Null(start);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LaterRunOpensTheStartSceneWhichLeadsToTheBundlesAndBackAndToTheStore()
    {
        // Clearing the first-run flag sends the launch through the start scene instead of into the
        // tutorial.
        DeviceStoredData.IsFirstGameRun = false;
        Launch();
        LevelsScene.RunUntil(() => start != null);
        Host.Step(3);
        Assert.Equal(new[] { SceneNames.SCENES_DIRECTOR_SCENE, SceneNames.LEVELS_SCENE, SceneNames.START_SCENE }, Host.LoadedScenes);
        Assert.False(Visible(levels.Director, "canvasGroup"));
        Assert.False(Visible(levels.Bundles, "bundlesCanvasGroup"));

        start.OnInappStoreButtonClicked();
        Host.Step(3);
        Assert.True(InappStoreSceneManager.IsOpen);
        Object.FindObjectsOfType<InappStoreSceneManager>()[0].OnCloseInappStoreSceneButtonClicked();
        Host.Step(3);
        Assert.DoesNotContain(SceneNames.INAPP_STORE_SCENE, Host.LoadedScenes);

        // The first manager is kept so that the wait after Back can tell a newly loaded start
        // scene from the old one; the counter of 2 confirms the second visit.
        StartSceneManager first = start;
        first.OnOpenBundlesButtonClicked();
        // The bundles stay hidden while the global fader runs and show once it ends, by which time
        // the start scene is unloaded.
        Assert.True(GlobalFader.Instance.Fading);
        Assert.False(Visible(levels.Bundles, "bundlesCanvasGroup"));
        LevelsScene.RunUntil(() => !GlobalFader.Instance.Fading);
        Assert.True(Visible(levels.Bundles, "bundlesCanvasGroup"));
        Assert.DoesNotContain(SceneNames.START_SCENE, Host.LoadedScenes);

        levels.Bundles.OnBackButtonClicked();
        LevelsScene.RunUntil(() => start != first && !GlobalFader.Instance.Fading);
        Host.Step(3);
        Assert.Contains(SceneNames.START_SCENE, Host.LoadedScenes);
        Assert.False(Visible(levels.Bundles, "bundlesCanvasGroup"));
        Assert.Equal(2, StartSceneManager.StartSceneVisitedInSessionCounter);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CrossPromotionStaysUntilItsLinkOrCloseButtonThenTheLoadingSceneFollows(bool openLink)
    {
        DeviceStoredData.IsFirstGameRun = false;
        // Remote settings turn cross-promotion on with a link, and the panel is still up after two
        // seconds.
        Launch(("EnableCrossPromoAds", true), ("CrossPromoLink", "http://127.0.0.1/promo"));
        LevelsScene.RunUntil(() => promotion != null);
        Host.RunSeconds(2f);
        Assert.Equal(new[] { SceneNames.SCENES_DIRECTOR_SCENE, SceneNames.CROSS_PROMOTION_SCENE }, Host.LoadedScenes);
        Assert.True(((GameObject)LevelsScene.Field(promotion, "panel")).activeSelf);

        if (openLink)
        {
            promotion.OnOpenLinkButtonClicked();
        }
        else
        {
            promotion.OnCloseButtonClicked();
        }
        LevelsScene.RunUntil(() => start != null);
        // The URL is opened only by the link button, and either button leads on to the levels and
        // start scenes.
        Assert.Equal(openLink ? new[] { "http://127.0.0.1/promo" } : new string[0], Host.OpenedUrls);
        Assert.Equal(new[] { SceneNames.SCENES_DIRECTOR_SCENE, SceneNames.LEVELS_SCENE, SceneNames.START_SCENE }, Host.LoadedScenes);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AHeldAsyncSceneLoadKeepsOtherSceneChangesOutUntilItIsActivated()
    {
        // The store scene's immediate load comes while the async start-scene load is held. After
        // activation only the start scene is loaded, so the store load never happens.
        var loader = new GameObject("SceneLoader").AddComponent<SceneLoader>();
        loader.LoadSceneAdditiveAsync(SceneNames.START_SCENE);
        loader.LoadSceneAdditive(SceneNames.INAPP_STORE_SCENE);
        Host.Step(3);
        Assert.True(loader.IsAsyncOperationPending());

        loader.ActivateLastAsyncOperation();
        Host.Step(3);
        Assert.Equal(new[] { SceneNames.START_SCENE }, Host.LoadedScenes);
        Assert.False(loader.IsAsyncOperationPending());
    }
}
