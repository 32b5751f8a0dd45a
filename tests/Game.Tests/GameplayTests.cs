/*
 * Drives whole levels through the built levels scene with simulated swipes, taps and hint or undo
 * clicks, and reads the results from the director's private controllers and the prefs facade. Each
 * test opens a bundle, presses the selector's start button and waits for player input. After each
 * move it runs half a second so animations finish before the next assertion. Most tests end by
 * requiring that the host logged no errors. The last few tests build single components by hand to
 * check animation and layout behaviour outside a level.
 */
using System.Collections.Generic;
using System.Linq;
using EngineStandIn;
using Unravel;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
    /// <summary>
    /// Set by OpenBundle, so the properties below are valid only after a test has opened a bundle.
    /// </summary>
    LevelsScene scene;

    Gallery Gallery => scene.Get<Gallery>();
    /// <summary>
    /// The director's private player, read by reflection.
    /// </summary>
    Player Player => (Player)LevelsScene.Field(scene.Director, "player");
    PlayerMoveController Mover => Player.GetMoveController();

    /// <summary>
    /// The undo button colour that pack 0 assigns to the given bundle, compared against the tinted
    /// image.
    /// </summary>
    static Color UndoColor(int bundle) => DBs.BundlePackInfosDB.BundlePackInfos[0].BundleInfos[bundle].ColorsInfo.UndoButtonColor;

    /// <summary>
    /// Puts every logged error into the failure message so a broken frame shows its own exception.
    /// </summary>
    void NoErrors() => Assert.True(Host.Errors.Count == 0, string.Join("\n---\n", Host.Errors));

    // Opens the bundle as its tile does and waits for the selector.
    void OpenBundle(int bundle)
    {
        scene = LevelsScene.Open();
        ((ILevelsSceneDirector)scene.Scenes).OpenLevelsScene(0, bundle, false);
        // Opening is animated, so frames run until the selector reports itself active, or RunUntil
        // times out.
        LevelsScene.RunUntil(() => scene.Get<LevelSelector>().IsSelectorActive);
    }

    void Play(int bundle)
    {
        OpenBundle(bundle);
        StartLevel();
    }

    // The selector's play button, then the wait until the player may move.
    void StartLevel()
    {
        ((LevelSelectorStartButton)LevelsScene.Field(scene.Get<LevelSelector>(), "levelSelectorStartButton")).OnButtonClick();
        // Input is enabled only once the level has spawned and its intro is over.
        LevelsScene.RunUntil(() => Player.InputEnable);
    }

    /// <summary>
    /// Turns the level's solution field order into the swipe direction of each step, one per move.
    /// </summary>
    List<SwipeDirection> Solution() =>
        LevelUtilities.GetSolutionMoves(LevelUtilities.GetSolutionOrder(Gallery.CurrentLevel.Visual)).Select(m => m.MoveDirection).ToList();

    [Fact]
    public void ABundleTileOpensItsLevelSelectorInItsColoursAndALockedOneRefuses()
    {
        scene = LevelsScene.Open();
        scene.Bundles.OpenBundles();
        Host.Step(2);

        // Bundle 2 is still locked. A second of frames must pass without the selector opening.
        LevelsScene.BundleTile(0, 2).OnButtonClick();
        Host.RunSeconds(1f);
        Assert.False(scene.Get<LevelSelector>().IsSelectorActive);

        LevelsScene.BundleTile(0, 1).OnButtonClick();
        LevelsScene.RunUntil(() => scene.Get<LevelSelector>().IsSelectorActive);
        Assert.Equal(1, LevelSelector.CurrentBundleID);
        // The selector's undo button is tinted with bundle 1's colour from the database.
        Assert.Equal(UndoColor(1), scene.Root.GetComponentInChildren<UndoButtonColor>().GetComponentInChildren<UnityEngine.UI.Image>().color);
        NoErrors();
    }

    [Fact]
    public void SwipingAlongTheSolutionWinsSavesThePathAndUnlocksTheNextLevel()
    {
        Play(1);
        Assert.Equal(0, Gallery.CurrentLevel.IndexInbundle);
        List<SwipeDirection> solution = Solution();

        foreach (SwipeDirection move in solution)
        {
            LevelsScene.Swipe(move);
            Host.RunSeconds(0.5f);
        }

        Assert.True(PrefsDataFacade.Instance.IsLevelCompleted(0, 1, 0));
        // The saved path holds the start field plus one field per move.
        Assert.Equal(solution.Count + 1, PrefsDataFacade.Instance.GetLevelSolution(0, 1, 0).Count);
        // Completing level 0 makes index 1 the first available level of the bundle.
        Assert.Equal(1, PrefsDataFacade.Instance.GetCurrentAvailableLevelInBundle(0, 1));
        NoErrors();
    }

    VisualLevel Visual => Gallery.CurrentLevel.Visual;
    /// <summary>
    /// The grid coordinates of the field the player stands on.
    /// </summary>
    Vector2 At => Mover.CurrentField.Field.ID;
    GameplayState State => (GameplayState)LevelsScene.Field(scene.Director, "currentGameplayState");
    UndoController Undo => (UndoController)LevelsScene.Field(scene.Director, "undoController");

    void Swipes(params SwipeDirection[] moves)
    {
        foreach (SwipeDirection move in moves)
        {
            LevelsScene.Swipe(move);
            Host.RunSeconds(0.5f);
        }
    }

    [Fact]
    public void ABlockedSwipeChangesNothingAndAMoveLeavingNoWayOnLoses()
    {
        Play(4);
        int fields = Visual.ExistingFieldsOnLevel();
        Vector2 start = At;

        // A swipe with no field that way is refused. Position, remaining fields, the undo list and
        // the gameplay state all stay as they were.
        Swipes(SwipeDirection.Right);
        Assert.Equal(start, At);
        Assert.Equal(fields, Visual.ExistingFieldsOnLevel());
        Assert.Empty(Undo.GetMoves());
        Assert.Equal(GameplayState.Normal, State);

        // Back down would pass the visited start to (1,4): a reversal, never a way on.
        Swipes(SwipeDirection.Up);
        Assert.DoesNotContain(new Vector2(1, 4), Mover.GetAvailableMoves().Select(f => f.Field.ID));
        // Only the finish is left to reach while other fields remain.
        Swipes(SwipeDirection.Right, SwipeDirection.Up);
        Assert.Equal(GameplayState.Lose, State);

        // A dead end.
        Gallery.OnRetryButtonClicked();
        LevelsScene.RunUntil(() => Player.InputEnable);
        Swipes(SwipeDirection.Left, SwipeDirection.Up, SwipeDirection.Right, SwipeDirection.Down, SwipeDirection.Down);
        // Five moves into the dead end the state is still Normal; the Left swipe that leaves no
        // way on turns it to Lose.
        Assert.Equal(GameplayState.Normal, State);
        Swipes(SwipeDirection.Left);
        Assert.Equal(GameplayState.Lose, State);
        Assert.False(PrefsDataFacade.Instance.IsLevelCompleted(0, 4, 0));
        NoErrors();
    }

    [Fact]
    public void UndoByTheButtonAndByTheOppositeSwipeTakesMovesBack()
    {
        Play(1);
        int fields = Visual.ExistingFieldsOnLevel();
        Vector2 start = At;
        VisualField first = Mover.CurrentField;
        Swipes(SwipeDirection.Up, SwipeDirection.Right);
        // Each visited field drops out of the existing-field count, so two moves leave two fewer.
        Assert.Equal(fields - 2, Visual.ExistingFieldsOnLevel());
        Trace trail = first.Trail;
        Assert.True(trail.gameObject.activeInHierarchy);

        scene.Director.OnUndoButtonClick();
        Host.RunSeconds(0.5f);
        // Undo takes back only Right: the Up move from the start ended on (1,2), and one move
        // stays recorded.
        Assert.Equal(new Vector2(1, 2), At);
        Assert.Single(Undo.GetMoves());

        // A swipe opposite to the last move acts as undo, not as a new move.
        Swipes(SwipeDirection.Down);
        Assert.Equal(start, At);
        Assert.Empty(Undo.GetMoves());
        Assert.Equal(fields, Visual.ExistingFieldsOnLevel());
        // Once every move is undone no field keeps a trail, and the first trail's object has been
        // switched off.
        Assert.All(Visual.Fields.SelectMany(r => r), f => Assert.Null(f.Trail));
        Assert.False(trail.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void RetryRestartsTheLevelFromItsStart()
    {
        Play(1);
        int fields = Visual.ExistingFieldsOnLevel();
        Vector2 start = At;
        Swipes(SwipeDirection.Up, SwipeDirection.Right);

        // Retry must restore the start field, clear the undo list and bring back every visited
        // field before the solution is played again.
        Gallery.OnRetryButtonClicked();
        LevelsScene.RunUntil(() => Player.InputEnable);
        Assert.Equal(start, At);
        Assert.Empty(Undo.GetMoves());
        Assert.Equal(fields, Visual.ExistingFieldsOnLevel());
        Swipes(Solution().ToArray());
        Assert.True(PrefsDataFacade.Instance.IsLevelCompleted(0, 1, 0));
        NoErrors();
    }

    [Fact]
    public void InTheTutorialAHintIsFreeAndTheOverlayShowsUntilTheWin()
    {
        Play(0);
        // The tutorial overlay images sit in a private list on the director's tutorial object.
        var tutorial = (List<GameObject>)LevelsScene.Field(LevelsScene.Field(scene.Director, "tutorial"), "images");
        Assert.True(tutorial[0].activeSelf);
        int hints = PrefsDataFacade.Instance.GetHintsCount();
        scene.Director.OnHintButtonClick();
        // In the tutorial a single hint plays the level through to the win, and the stored hint
        // count is unchanged.
        LevelsScene.RunUntil(() => PrefsDataFacade.Instance.IsLevelCompleted(0, 0, 0));
        Assert.Equal(hints, PrefsDataFacade.Instance.GetHintsCount());
        Assert.False(tutorial[0].activeSelf);
        NoErrors();
    }

    [Fact]
    public void OutsideTheTutorialAHintIsTakenFromFreeHintsThenFromStoredOnes()
    {
        OpenBundle(1);
        // The free hint is added after the bundle opens but before the level starts.
        PrefsDataFacade.Instance.AddFreeHints(1);
        StartLevel();
        int hints = PrefsDataFacade.Instance.GetHintsCount();
        List<SwipeDirection> solution = Solution();

        scene.Director.OnHintButtonClick();
        // A hint plays the first three moves of the solution and is paid from free hints, so the
        // stored count is unchanged.
        LevelsScene.RunUntil(() => Player.InputEnable && Undo.GetMoves().Count == 3);
        Assert.Equal(solution.Take(3), Undo.GetMoves().Select(m => m.MoveDirection));
        Assert.Equal(hints, PrefsDataFacade.Instance.GetHintsCount());

        scene.Director.OnHintButtonClick();
        LevelsScene.RunUntil(() => PrefsDataFacade.Instance.IsLevelCompleted(0, 1, 0));
        // With no free hints left, the next hint plays to the win and costs one stored hint.
        Assert.Equal(hints - 1, PrefsDataFacade.Instance.GetHintsCount());
        NoErrors();
    }

    GameStateController GameState => (GameStateController)LevelsScene.Field(scene.Director, "gameStateController");

    [Fact]
    public void TappingASolvedLevelInTheSelectorShowsItsPictureInTheGallery()
    {
        OpenBundle(1);
        // Saves level 0 as solved with its path, so the selector treats level 1 as the next
        // available one.
        PrefsDataFacade.Instance.UnlockLevel(0, 1, 0, new List<Vector2> { new(1, 3), new(1, 2), new(2, 2), new(2, 0), new(0, 0), new(0, 2) });
        scene.Director.OnOpenLevelsScene(0, 1);
        Host.Step(3);

        var packs = (BundlePacks)LevelsScene.Field(scene.Get<LevelSelector>(), "bundlePacks");
        // Level 2 is past the next available level and shows its lock, while level 1 does not.
        Assert.True(packs.GetLevel(2).Visual.PictureFrame.gameObject.GetComponentInChildren<Lock>(true).gameObject.activeSelf);
        Assert.False(packs.GetLevel(1).Visual.PictureFrame.gameObject.GetComponentInChildren<Lock>(true).gameObject.activeSelf);
        // A mouse-up on level 0's input object is the tap on a solved level.
        Host.SendMouse(packs.GetLevel(0).Visual.InputModule.gameObject, "OnMouseUpAsButton");
        LevelsScene.RunUntil(() => GameState.CurrentGameState == CurrentGameState.InGallery);
        Host.RunSeconds(1f);

        Assert.Equal(0, Gallery.CurrentLevel.IndexInbundle);
        Assert.NotNull(Visual.PictureFrame);
        // The solved picture is shown with every field already visited, and the player cannot
        // move.
        Assert.Equal(0, Visual.ExistingFieldsOnLevel());
        Assert.False(Player.InputEnable);
        NoErrors();
    }

    [Fact]
    public void TappingTheNextFieldMovesThePlayerThereAlsoRightAfterASwipe()
    {
        Play(1);
        // The field directly above the start, reached by a tap rather than a swipe.
        VisualField next = Mover.CurrentField.Up;
        LevelsScene.Tap(next);
        Host.RunSeconds(0.5f);
        Assert.Equal(next, Mover.CurrentField);

        Swipes(SwipeDirection.Right);
        // After the swipe exactly one move is available, and tapping it must still work.
        next = Mover.GetAvailableMoves().Single();
        LevelsScene.Tap(next);
        Host.RunSeconds(0.5f);
        Assert.Equal(next, Mover.CurrentField);
        NoErrors();
    }

    [Fact]
    public void MovesGiveHapticFeedbackOnlyWhileTheOptionIsOn()
    {
        Play(1);
        Swipes(SwipeDirection.Up);
        // The first move makes exactly one selection-change haptic call.
        Assert.Equal(new[] { "Haptic.SelectionChange" }, PluginRecords.Calls.Where(c => c.StartsWith("Haptic.")));

        DeviceStoredData.IOSHaptic = false;
        // Turning the option off means neither further move adds a haptic call, so the count stays
        // at one.
        Swipes(SwipeDirection.Right, SwipeDirection.Left);
        Assert.Single(PluginRecords.Calls.Where(c => c.StartsWith("Haptic.")));
        NoErrors();
    }

    [Fact]
    public void TheFinishOpensOnlyAsTheLastFieldAndMovesSkipEmptyCells()
    {
        Play(0);
        Swipes(SwipeDirection.Right);
        // The level's first move from its start leads to (0,0).
        Assert.Equal(new Vector2(0, 0), At);

        Swipes(SwipeDirection.Down);
        // Down skips the empty cells, and the only way on is to (2,1).
        Assert.Equal(new[] { new Vector2(2, 1) }, Mover.GetAvailableMoves().Select(f => f.Field.ID));
        Swipes(SwipeDirection.Right);
        Assert.Equal(new Vector2(2, 1), At);
        // With every other field visited, the finish at (2,0) is the only move, and entering it
        // wins.
        Assert.Equal(new[] { new Vector2(2, 0) }, Mover.GetAvailableMoves().Select(f => f.Field.ID));
        Swipes(SwipeDirection.Up);
        Assert.Equal(GameplayState.Won, State);
        NoErrors();
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SpriteAnimationsLoopBackwardsAndEndEarlyWithinTheirFrames(bool reverseLoop)
    {
        var animation = new GameObject("Sprites").AddComponent<SpriteStopMotionAnimation>();
        LevelsScene.Set(animation, "renderer", animation.gameObject.AddComponent<SpriteRenderer>());
        bool ended = false;
        // 12 frames at 24 fps is half a second per pass.
        animation.Run(Enumerable.Repeat<Sprite>(null, 12).ToList(), () => ended = true, 24, reverseLoop, reverseLoop);
        Host.RunSeconds(0.3f);
        if (!reverseLoop)
        {
            // Past a third of the frames, as when the finish is reached late.
            animation.EndFasterAnimation();
        }
        Host.RunSeconds(1f);
        // With both flags on, the animation keeps looping and never calls back within 1.3 s; with
        // them off, the early end must call back.
        Assert.Equal(!reverseLoop, ended);
        NoErrors();
    }

    [Fact]
    public void IconsGoingOutLeaveTheIconsThatCameInAsTheyAre()
    {
        GameObject icons = new GameObject("Icons");
        ScaleAnimation Icon(string name, bool active)
        {
            var go = new GameObject(name);
            go.SetActive(active);
            var icon = go.AddComponent<ScaleAnimation>();
            LevelsScene.Set(icon, "scaleCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)));
            return icon;
        }
        // The in icon starts inactive and the out icon active, as when the gallery is shown.
        ScaleAnimation gameplayIcon = Icon("GameplayIcon", false), galleryIcon = Icon("GalleryIcon", true);
        var animations = icons.AddComponent<InOutAnimation>();
        LevelsScene.Set(animations, "inAnimations", new List<BaseAnimation> { gameplayIcon }, "outAnimations", new List<BaseAnimation> { galleryIcon });

        animations.Out();
        // Out plays only the out list, so the inactive in icon must stay inactive.
        Assert.False(gameplayIcon.gameObject.activeSelf);
    }

    [Fact]
    public void ShowingTheSolutionAgainKeepsOneArrowPerStep()
    {
        Play(1);
        int Children() => Visual.Fields.SelectMany(row => row).Sum(f => f.transform.childCount);
        int before = Children();
        Visual.ShowSolution();
        // Asked twice, the level must still add one arrow child per step, not two sets.
        Visual.ShowSolution();
        Host.Step();
        Assert.Equal(before + Solution().Count, Children());
        NoErrors();
    }

    [Fact]
    public void OnATabletARefreshedLayoutKeepsItsOffsetOnce()
    {
        // A 1200 x 1600 screen, which the test treats as a tablet.
        Host.SetScreen(1200, 1600);
        GameObject panel = new GameObject("Panel");
        panel.SetActive(false);
        var position = panel.AddComponent<RatioPosition>();
        LevelsScene.Set(position, "positionType", RatioPosition.PositionType.Local, "squaredPosOffset", new Vector3(40f, 0f, 0f));
        // The component is set up before the object is activated, so its enable-time layout runs
        // with the offset in place.
        panel.SetActive(true);

        position.ForceRefresh();
        // After a refresh the offset of 40 is applied once, not added a second time to give 80.
        Assert.Equal(new Vector3(40f, 0f, 0f), panel.transform.localPosition);
    }
}
