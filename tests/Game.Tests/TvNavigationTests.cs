using System;
using System.Reflection;
using EngineStandIn;
using MenuNavigation;
using UnityEngine;
using Xunit;

/// <summary>
/// TV mode (landscape), the remote's path to the MenuNavigation focus, and the back keys.
/// </summary>
public class TvNavigationTests : GameTest
{
    // Built inactive, fields set as a scene would, then woken.
    private static T Make<T>(Transform parent = null, params object[] fields) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        if (parent != null)
        {
            // Passing false keeps the child's local position, rotation and scale instead of its
            // world ones.
            go.transform.SetParent(parent, false);
        }
        T c = go.AddComponent<T>();
        // The fields arrive as alternating name and value, as the calls below pass them. For
        // example, "canvasGroup", group, "defaultScale", Vector3.one sets two fields. They are set
        // before SetActive(true), so wake-up code already sees them.
        LevelsScene.Set(c, fields);
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// Gives the element a child CanvasGroup with a ButtonAlfaHightling on it, stored in the
    /// element's "hightlight" field. The returned group's alpha is what the swipe test compares
    /// with the Highlights_TV alphas.
    /// </summary>
    private static CanvasGroup Highlighted<T>(T element) where T : NavigationElement
    {
        CanvasGroup group = Make<CanvasGroup>(element.transform);
        LevelsScene.Set(element, "hightlight", Make<ButtonAlfaHightling>(group.transform, "canvasGroup", group, "defaultScale", Vector3.one));
        return group;
    }

    private static void RemoteOnTv()
    {
        // The 1920x1080 landscape size is what makes PlatformRecognition.IsTV true, as the
        // scene-name test checks.
        Host.SetScreen(1920, 1080);
        Make<AppleRemoteController>();
        Make<AppleRemoteTouch>();
        Make<NavigationController>();
        // One frame lets the new remote and navigation components run before any input is sent.
        Host.Step(1);
    }

    // A finger on the remote's touch surface moving from one axis position to another, then lifted.
    private static void Swipe(float x0, float y0, float x1, float y1)
    {
        // The axis values stand for the finger's position on the touch surface. Each position is
        // held for two frames while a moved touch is present, so the movement can be read. For
        // example, going from 0.1 to 0.6 on Horizontal is a swipe to the right, and the tests
        // expect it to move focus to the Right neighbour.
        Host.SetTouches(new Touch { phase = TouchPhase.Moved });
        Host.SetAxis("Horizontal", x0);
        Host.SetAxis("Vertical", y0);
        Host.Step(2);
        Host.SetAxis("Horizontal", x1);
        Host.SetAxis("Vertical", y1);
        Host.Step(2);
        // Clearing the touches lifts the finger. The extra frames let the swipe end before the
        // caller asserts.
        Host.SetTouches();
        Host.Step(3);
    }

    private static void Press(string remoteButton)
    {
        Host.PressButton(remoteButton);
        // A single frame after the press is enough for the handler to see the button that frame.
        Host.Step(1);
    }

    [Fact]
    public void LandscapeScreenIsTvAndGivesTvSceneNames()
    {
        // Before SetScreen the default screen is not TV, so the names carry no _TV suffix.
        Assert.False(PlatformRecognition.IsTV);
        Assert.Equal("StartScene", SceneNames.START_SCENE);

        Host.SetScreen(1920, 1080);

        Assert.True(PlatformRecognition.IsTV);
        Assert.Equal("LoadingScene_TV", SceneNames.LOADING_SCENE);
        Assert.Equal("LevelsScene_TV", SceneNames.LEVELS_SCENE);
        Assert.Equal("StartScene_TV", SceneNames.START_SCENE);
        Assert.Equal("InappStoreScene_TV", SceneNames.INAPP_STORE_SCENE);
    }

    [Fact]
    public void EscapeClicksTopmostBackButtonAndExitGameSchedulesNotificationsAndQuits()
    {
        Make<BackButtonController>();
        Make<GlobalFader>();
        Make<JalvoVio.LocalNotificationAdapter>();
        Make<BackButtonSupport>(null, "action", Enum.Parse(typeof(BackButtonSupport).GetNestedType("Action", BindingFlags.NonPublic), "ExitGame"));
        UnityEngine.UI.Button button = Make<UnityEngine.UI.Button>();
        int clicks = 0;
        button.onClick.AddListener(() => clicks++);
        // Made after the ExitGame handler, so it is the topmost back button and takes the first
        // Escape.
        BackButtonSupport top = Make<BackButtonSupport>(null, "button", button);

        Host.PressKey(KeyCode.Escape);
        Host.Step(1);
        Assert.Equal(1, clicks);
        Assert.False(Host.QuitRequested);

        // Once the top handler is hidden, the ExitGame handler is topmost. Escape then quits
        // without another click and schedules the local notifications that the count checks.
        top.gameObject.SetActive(false);
        Host.PressKey(KeyCode.Escape);
        Host.Step(1);
        Assert.Equal(1, clicks);
        Assert.True(Host.QuitRequested);
        Assert.Equal(6, PluginRecords.Notifications.Count);
    }

    [Fact]
    public void RemoteMenuRunsTheLastAddedTvBackHandlerWhileEnabled()
    {
        RemoteOnTv();
        BackButtonSupport_TV back = Make<BackButtonSupport_TV>();
        string ran = "";
        Action first = () => ran += "1", second = () => ran += "2";
        back.Add(first);
        back.Add(second);

        // Traces "21". The first Menu press runs second, the last one added. After Remove it runs
        // first. While disabled, nothing runs. After Enable and Clear there are no handlers left,
        // so the last press adds nothing.
        Press("Menu");
        back.Remove(second);
        Press("Menu");
        back.Disable();
        Press("Menu");
        back.Enable();
        back.Clear();
        Press("Menu");

        Assert.Equal("21", ran);
    }

    [Fact]
    public void RemoteSwipeMovesFocusAlongNavigationAndHighlightsIt()
    {
        RemoteOnTv();
        MenuNavigation.Button left = Make<MenuNavigation.Button>();
        MenuNavigation.Button right = Make<MenuNavigation.Button>();
        CanvasGroup leftLook = Highlighted(left), rightLook = Highlighted(right);
        left.GetNavigation().Right = right;
        right.GetNavigation().Left = left;
        NavigationController.Instance.Activate(left);

        Swipe(0.1f, 0.1f, 0.6f, 0.1f);

        Assert.Same(right, NavigationController.Instance.ActiveElement);
        // The remote's focus change is shown through the highlight alpha. The newly focused button
        // gets SelectedAlpha and the one it left gets NotSelectedAlpha.
        Assert.Equal(DBs.Highlights_TV.SelectedAlpha, rightLook.alpha);
        Assert.Equal(DBs.Highlights_TV.NotSelectedAlpha, leftLook.alpha);

        Swipe(0.6f, 0.1f, 0.1f, 0.1f);
        Assert.Same(left, NavigationController.Instance.ActiveElement);
    }

    [Fact]
    public void DpadArrowsMoveFocusAlongNavigation()
    {
        RemoteOnTv();
        MenuNavigation.Button ok = Make<MenuNavigation.Button>();
        MenuNavigation.Button cancel = Make<MenuNavigation.Button>();
        ok.GetNavigation().Right = cancel;
        cancel.GetNavigation().Left = ok;
        NavigationController.Instance.Activate(ok);

        // Arrow keys follow the same Left and Right links that swipes use.
        Host.PressKey(KeyCode.RightArrow);
        Host.Step(1);
        Assert.Same(cancel, NavigationController.Instance.ActiveElement);

        Host.PressKey(KeyCode.LeftArrow);
        Host.Step(1);
        Assert.Same(ok, NavigationController.Instance.ActiveElement);
    }

    [Fact]
    public void ArrowsPageTheBundlePacksOnTvAndStopAtTheEnds()
    {
        RemoteOnTv();
        LevelsScene scene = LevelsScene.Open();
        // Stored when more packs were shipped, then a changed variant rebuilds the bundles: the last
        // pack opens.
        DeviceStoredData.LastSelectedPack = 9;
        LevelsScene.Set(scene.Bundles, "wasComboExperimentReload", true);
        scene.Bundles.OpenBundles();
        Host.Step(3);
        BundlesHorizontalScroll scroll = scene.Get<BundlesHorizontalScroll>();
        int last = DBs.BundlePackInfosDB.BundlePackInfos.Count - 1;
        // Each press is followed by a second of game time so the page animation can settle before
        // currentObjectIndex is read.
        int Page(KeyCode key, int times)
        {
            for (int i = 0; i < times; i++)
            {
                Host.PressKey(key);
                Host.RunSeconds(1f);
            }
            return (int)LevelsScene.Field(scroll, "currentObjectIndex");
        }

        // Starting on the last pack, Right cannot go further. Then last+1 Left presses clamp at 0
        // instead of wrapping, and one Right moves to 1.
        Assert.Equal(last, Page(KeyCode.RightArrow, 1));
        Assert.Equal(0, Page(KeyCode.LeftArrow, last + 1));
        Assert.Equal(1, Page(KeyCode.RightArrow, 1));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OnTvBackDuringTheWayBackToTheGalleryLeavesForTheBundles()
    {
        RemoteOnTv();
        LevelsScene scene = LevelsScene.Open();
        // The TV level prefab's remote element.
        foreach (VisualLevel level in scene.Root.GetComponentsInChildren<VisualLevel>(true))
        {
            level.gameObject.AddComponent<LevelNavigationComponent>();
        }
        ((ILevelsSceneDirector)scene.Scenes).OpenLevelsScene(0, 1, false);
        var state = (GameStateController)LevelsScene.Field(scene.Director, "gameStateController");
        // Waits until gameplay has begun and the fade is over, so the back button acts on a
        // running level.
        LevelsScene.RunUntil(() => state.CurrentGameState == CurrentGameState.InGameplay && !GlobalFader.Instance.Fading);

        BackButton back = scene.Get<BackButton>();
        back.OnBackButtonClicked();
        // The first back press only starts the transition toward the gallery.
        Assert.Equal(CurrentGameState.GameplayToGallery, state.CurrentGameState);
        back.OnBackButtonClicked();
        // The second press, replayed once the gallery is reached, leaves for the bundles.
        LevelsScene.RunUntil(() => ((CanvasGroup)LevelsScene.Field(scene.Bundles, "bundlesCanvasGroup")).alpha == 1f, 2f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RemoteClickOnFocusedButtonActsLikeATap()
    {
        RemoteOnTv();
        MenuNavigation.Button focused = Make<MenuNavigation.Button>();
        MenuNavigation.Button other = Make<MenuNavigation.Button>();
        string clicked = "";
        // Each MenuNavigation.Button carries a UI Button. Only the focused one's listener should
        // fire on the remote click.
        focused.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => clicked += "focused");
        other.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => clicked += "other");
        NavigationController.Instance.Activate(focused);

        Press("TouchButton");

        Assert.Equal("focused", clicked);
        MenuNavigation.Toggle toggle = Make<MenuNavigation.Toggle>();
        // A listener as the scene wires it.
        typeof(UnityEngine.Events.UnityEventBase).GetMethod("AddCall", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(
            toggle.GetComponent<UnityEngine.UI.Toggle>().onValueChanged, new object[] { (UnityEngine.Events.UnityAction<bool>)(on => clicked += on) });
        NavigationController.Instance.Activate(toggle);
        Press("TouchButton");
        // The toggle's listener appends its new value. So "True" added after "focused" shows that
        // the click switched the toggle on and did not click the earlier button again.
        Assert.Equal("focusedTrue", clicked);
    }

    [Fact]
    public void OnTvGameplayMenuTakesPlayPauseDuringGameplay()
    {
        RemoteOnTv();
        Player player = Make<Player>();
        GameObject menu = new GameObject("Menu");
        MenuNavigation.Button restart = Make<MenuNavigation.Button>(menu.transform);
        GameplayMenuController_TV controller = Make<GameplayMenuController_TV>(null, "menu", menu, "defaultElement", restart, "player", player);
        GameStateController state = new GameStateController();
        controller.Init(state);
        state.AfterLevelSpawned();
        player.EnableInput();

        // Pause opens the menu, focuses its defaultElement and stops player input. A second Pause
        // reverses all three.
        Press("Pause");
        Assert.True(menu.activeSelf);
        Assert.Same(restart, NavigationController.Instance.ActiveElement);
        Assert.False(player.InputEnable);

        Press("Pause");
        Assert.False(menu.activeSelf);
        Assert.Null(NavigationController.Instance.ActiveElement);
        Assert.True(player.InputEnable);

        Press("Pause");
        // Starting the transition to the gallery closes the menu that the last Pause opened. After
        // that, Pause leaves it closed.
        state.GameplayToGalleryTransitionStart();
        Assert.False(menu.activeSelf);
        Press("Pause");
        Assert.False(menu.activeSelf);
    }

    [Fact]
    public void TouchSectorsMatchTheirAxisGroupOnly()
    {
        NavigationDirectionV2[] groups = { NavigationDirectionV2.EE, NavigationDirectionV2.NN, NavigationDirectionV2.WW, NavigationDirectionV2.SS };
        NavigationDirectionV2[] sectors =
        {
            NavigationDirectionV2.ESE, NavigationDirectionV2.ENE, NavigationDirectionV2.NEN, NavigationDirectionV2.NWN,
            NavigationDirectionV2.WNW, NavigationDirectionV2.WSW, NavigationDirectionV2.SWS, NavigationDirectionV2.SES
        };
        for (int s = 0; s < sectors.Length; s++)
        {
            for (int g = 0; g < groups.Length; g++)
            {
                // The sectors come in pairs that lean on one axis. s / 2 maps ESE and ENE to EE,
                // NEN and NWN to NN, and so on, and only that group matches. NONE matches none of
                // them.
                Assert.Equal(s / 2 == g, Utilities.IsMatch(groups[g], sectors[s]));
            }
            Assert.False(Utilities.IsMatch(NavigationDirectionV2.NONE, sectors[s]));
        }
    }

    [Fact]
    public void ScopeKeepsFocusInsideUnlessItIsAContainer()
    {
        RemoteOnTv();
        MenuNavigation.Button outside = Make<MenuNavigation.Button>();
        Scope scope = Make<Scope>();
        MenuNavigation.Button inside = Make<MenuNavigation.Button>(scope.transform);
        scope.GetNavigation().Right = outside;
        NavigationController.Instance.Activate(inside);

        // The Scope's own Right link points outside, yet a right swipe from inside keeps focus
        // where it is.
        Swipe(0.1f, 0.1f, 0.6f, 0.1f);
        Assert.Same(inside, NavigationController.Instance.ActiveElement);

        ContainerScope container = Make<ContainerScope>();
        MenuNavigation.Button contained = Make<MenuNavigation.Button>(container.transform);
        container.GetNavigation().Right = outside;
        NavigationController.Instance.Activate(contained);

        // A ContainerScope lets the same swipe follow its Right link out to the outer button.
        Swipe(0.1f, 0.1f, 0.6f, 0.1f);
        Assert.Same(outside, NavigationController.Instance.ActiveElement);
    }

    [Fact]
    public void TvFreeHintsAreClaimedOncePerRewardTime()
    {
        Make<GoogleTagManagerPlugin>();
        Make<MonetizationExperiments>(null, "variant", new MonetizationExperiments.Variant());
        Make<PrefsDataFacade>();
        HintsRewardClaimer_TV claimer = Make<HintsRewardClaimer_TV>();
        int hints = PrefsDataFacade.Instance.GetHintsCount();

        // The second Init falls inside the reward time set by the first, so only one grant of 3
        // hints is added. The next free time is then pushed more than 23 hours ahead.
        claimer.Init();
        claimer.Init();

        Assert.Equal(hints + 3, PrefsDataFacade.Instance.GetHintsCount());
        Assert.True(PrefsDataFacade.Instance.WasOpenedOnTV());
        Assert.True(PrefsDataFacade.Instance.GetNextTVFreeHintsTime() > DateTime.UtcNow.AddHours(23));
    }
}
