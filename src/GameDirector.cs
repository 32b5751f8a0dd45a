/*
 * Coordinates the levels scene. Init builds the shared undo, state, gameplay and map-layer
 * controllers, hands them to the scene components, and keeps the scene hidden until
 * OnOpenLevelsScene shows it. During play, OnPlayerMoveStart sorts each move into
 * currentGameplayState. AfterPlayerMove later reads that field to run the win flow: saving
 * progress, analytics and the return to the gallery. Level transitions, spawning and
 * gallery/gameplay transitions come in through the listener interfaces and go on to the GUI,
 * tutorial, fuel and GameStateController. A hint must first pass the fuel check, then is paid for
 * by the tutorial, the unlimited purchase, free per-level hints or stored hints; with none of
 * these, the hints store opens.
 */
using Unravel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JalvoVio;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class GameDirector : MonoBehaviour, PlayerMoveEvents, LevelTransitionsListener, GalleryGameplayTransitionListener
{
	[SerializeField]
	private LevelSpawner levelSpawner;

	[SerializeField]
	private Player player;

	[SerializeField]
	private GameplayGuiController guiController;

	[SerializeField]
	private TraceGenerator traceGenerator;

	[SerializeField]
	private LevelStartAnimation levelStartAnimation;

	[SerializeField]
	private TutorialImages tutorial;

	[SerializeField]
	private Gallery gallery;

	[SerializeField]
	private LevelSelector levelSelector;

	[SerializeField]
	private LevelsControllersProvider levelsControllers;

	[SerializeField]
	private HintsController hintsController;

	[SerializeField]
	private InterstitialPopupController interstitialPopupController;

	[SerializeField]
	private LevelSelectorToGalleryTransition levelSelectorToGalleryTransition;

	[SerializeField]
	private CanvasGroup canvasGroup;

	[SerializeField]
	private Camera mainCamera;

	[SerializeField]
	private LevelTimeSpentTracker levelTimeSpentTracker;

	[SerializeField]
	private ConstantSwipeHandler constantSwipeHandler;

	[SerializeField]
	private VisualFieldsTouchDetector visualFieldsTouchDetector;

	[SerializeField]
	private List<BackButtonSupport> backButtons;

	[SerializeField]
	private FuelUseController fuelUseController;

	[SerializeField]
	private LevelsSkipExperimentLogic tutorialProgressTracker;

	[SerializeField]
	private List<GUI_FuelIndicator> fuelIndicators;

	[SerializeField]
	private LevelsDifficultyAutoBalancer levelsDifficultyAutoBalancer;

	private PlayerSwipeProxy playerSwipeProxy;

	private ILevelsSceneDirector director;

	private LevelsProviderFacade levelsProvider;

	private GameplayController gameplayController;

	private MapLayersController mapLayersController;

	private UndoController undoController;

	protected GameStateController gameStateController;

	/// <summary>
	/// Result of the latest move check. OnPlayerMoveStart and the back-to-gallery action write it,
	/// it is reset to Normal before each level transition, and AfterPlayerMove reads it.
	/// </summary>
	private GameplayState currentGameplayState;

	/// <summary>
	/// Set only when the store is opened from the hint button, so closing the store restores input,
	/// the back button and the banner only in that case.
	/// </summary>
	protected bool wasHintsStoreOpened;

	private LeaderboardsControl leaderboards;

	private AchievementsControl achievements;

	private LevelsTimeTracker levelsTimeTracker;

	/// <summary>
	/// Per-level free hints, spent before stored hints; reloaded from prefs at each level spawn and
	/// after a HintPerLevel purchase.
	/// </summary>
	public int FreeHintsCount { get; private set; }

	public bool IsLevelsSceneActive { get; private set; }

	public virtual void Init(ILevelsSceneDirector director)
	{
		// needs to determine from which scene game begun
		DeviceStoredData.PlayedGameInThisSession = false;

		this.director = director;

		// These plain controllers are created first because the component Init calls below receive
		// them; the undo history is bound to the player's move controller.
		levelsTimeTracker = new LevelsTimeTracker();
		leaderboards = new LeaderboardsControl();
		achievements = new AchievementsControl();
		undoController = new UndoController(player.GetMoveController());
		gameStateController = new GameStateController();
		gameplayController = new GameplayController();
		mapLayersController = new MapLayersController(1);

		levelsDifficultyAutoBalancer.Init(levelsTimeTracker);

		levelSelectorToGalleryTransition.Init(gameStateController, this);

		traceGenerator.Init(mapLayersController);
		player.Init(this, traceGenerator, gallery, undoController);
		levelSpawner.Init(mapLayersController, player.GetMoveController());
		levelStartAnimation.Init(player.GetEntryAnimationController(), levelSpawner);
		levelsControllers.Init(levelSpawner, traceGenerator);
		guiController.Init(undoController, levelsControllers.GetLevelsProvider(), gameStateController);
		gallery.Init(this, levelsControllers, levelStartAnimation, this);
		levelSelector.Init(gallery, levelsControllers);
		hintsController.Init(undoController, player, guiController);
		interstitialPopupController.Init(director);

		fuelUseController.Init(gallery, player.GetMoveController(), player, director);
		fuelIndicators.ForEach(x => x.Init(director));

		playerSwipeProxy = new PlayerSwipeProxy(player, fuelUseController);

		tutorialProgressTracker.Init(levelsTimeTracker);

		// Touch swipe and field-tap input are set up only off TV.
		if (!PlatformRecognition.IsTV)
		{
			constantSwipeHandler.Init(player, player.GetMoveController(), undoController);
			visualFieldsTouchDetector.Init(player.GetMoveController());
		}

		SoundManager.Instance.PlayMusicBG();

		// Analytics events
		PrefsDataFacade.Instance.OnIAPProductBought += OnIAPBought;

		// The scene starts hidden and inactive, with no canvas, camera or back buttons, until
		// OnOpenLevelsScene turns them on.
		IsLevelsSceneActive = false;

		Application.targetFrameRate = 60;
		canvasGroup.SetVisible(false);
		mainCamera.enabled = false;
		backButtons.ForEach(x => x.enabled = false);
	}

	public void OnOpenLevelsScene(int bundlePackID, int bundleID)
	{
		// Difficulty is rebalanced only for pack 0 outside its first two bundles: pack 0 bundle 2
		// refreshes, while pack 0 bundle 1 or pack 1 bundle 3 does not.
		if (bundlePackID == 0 && bundleID != 0 && bundleID != 1)
		{
			levelsDifficultyAutoBalancer.RefreshLevelsDifficulty();
		}

		DeviceStoredData.LastSelectedBundle = bundleID;
		levelSelector.OpenSelector(bundlePackID, bundleID);
		guiController.OnOpenNewBundle();
		gallery.OnEnterToNewBundle(bundleID);
		gameStateController.OnOpenLevelsScene();

		backButtons.ForEach(x => x.enabled = true);

		// On TV the scene is reported inactive until two frames after opening, elsewhere active at once.
		if (PlatformRecognition.IsTV)
		{
			IsLevelsSceneActive = false;
			StartCoroutine(ActivateSceneCor_TV());
		}
		else
		{
			IsLevelsSceneActive = true;
		}

		canvasGroup.SetVisible(true);
		mainCamera.enabled = true;
	}

	// wait for two frames before marking the scene as active
	private IEnumerator ActivateSceneCor_TV()
	{
		yield return null;
		yield return null;
		IsLevelsSceneActive = true;
	}

	public void SkipToGallery()
	{
		// RunFirstLevel runs before the search, so the skip reaches every BaseAnimation present
		// once the first level has been started.
		levelSelector.RunFirstLevel();

		// skip all animations
		var animations = FindObjectsOfType<BaseAnimation>();
		foreach (var anim in animations)
		{
			anim.Skip();
		}
	}

	public void OnCloseLevelsScene()
	{
		guiController.OnCloseBundle();
		levelSelector.CloseSelector();
		canvasGroup.SetVisible(false);
		mainCamera.enabled = false;
		backButtons.ForEach(x => x.enabled = false);
	}

	public void OnUndoButtonClick()
	{
		// Returns silently when the undo history has nothing to undo.
		if (!undoController.IsUndoAvailable)
		{
			return;
		}

		undoController.Undo();
	}

	public void OnHintButtonClick()
	{
		Level curLevel = gallery.CurrentLevel;

		// The fuel check comes first; if it refuses, no hint source is charged and nothing is
		// logged.
		bool canUseHint = fuelUseController.OnHintUsed();
		if (!canUseHint)
		{
			return;
		}

		// Sources are tried in order: the tutorial and the unlimited purchase cost nothing, then
		// free per-level hints, then stored hints, then the store.
		if (LevelSelector.IsInTutorial)
		{
			SelbeDor.Economy.HintUsed.LogEvent("tutorial", -1);
			hintsController.OnHintButtonClicked(gallery.CurrentLevel);
			return;
		}

		if (PrefsDataFacade.Instance.WasIAPBought(IAPProduct.UnlimitedHints))
		{
			SelbeDor.Economy.HintUsed.LogEvent("unlimited", -1);
			hintsController.OnHintButtonClicked(gallery.CurrentLevel);
			return;
		}

		if (FreeHintsCount > 0)
		{
			// Logs the count left after this use: with 2 free hints it logs 1, then FreeHintsCount
			// drops to 1.
			SelbeDor.Economy.HintUsed.LogEvent("free", FreeHintsCount - 1);
			hintsController.OnHintButtonClicked(gallery.CurrentLevel);
			FreeHintsCount--;
		}
		else
		{
			if (PrefsDataFacade.Instance.GetHintsCount() > 0)
			{
				// Stored hints are removed before logging, so the logged value is what remains: 3
				// stored becomes 2, and 2 is logged.
				PrefsDataFacade.Instance.RemoveHints(1);
				SelbeDor.Economy.HintUsed.LogEvent("regular", PrefsDataFacade.Instance.GetHintsCount());
				hintsController.OnHintButtonClicked(gallery.CurrentLevel);
			}
			else
			{
				SelbeDor.Economy.HintUsed.LogEvent("out", 0);
				// With no hints of any kind no hint is shown; the store opens instead.
				OnHintsStoreOpen();
			}
		}
	}

	/// <summary>
	/// Locks player input and the back button and hides the banner while the store is open; the
	/// flag lets OnIapStoreClosed undo exactly this.
	/// </summary>
	protected virtual void OnHintsStoreOpen()
	{
		guiController.OnHintsStoreOpened();
		director.OpenInappStoreScene(IAPStorePageType.Hints);
		wasHintsStoreOpened = true;
		player.InputEnable = false;
		AdAdapter.Instance.HideBanner();
	}

	public virtual void OnHintAnimationEnd()
	{
		guiController.OnHintAnimationEnd();
	}

	/// <summary>
	/// Restores the hint-store changes only when the flag is set; the interstitial controller is
	/// told of every store close, whatever opened the store.
	/// </summary>
	public virtual void OnIapStoreClosed()
	{
		if (wasHintsStoreOpened)
		{
			wasHintsStoreOpened = false;
			player.InputEnable = true;
			guiController.OnHintsStoreClosed();
			AdAdapter.Instance.ShowBanner();
		}

		interstitialPopupController.OnBackFromIapStore();
	}

	/// <summary>
	/// Runs after a move has finished; only the Won state, set earlier by OnPlayerMoveStart, has
	/// work here.
	/// </summary>
	public void AfterPlayerMove()
	{
		switch (currentGameplayState)
		{
			case GameplayState.Normal:
				break;
			case GameplayState.Lose:
				break;
			case GameplayState.Won:
				int packID = gallery.CurrentLevel.BundlePack;
				int bundleID = gallery.CurrentLevel.Bundle;
				int levelInBundleIndex = gallery.CurrentLevel.IndexInbundle;
				string levelUID = gallery.CurrentLevel.GetLevelUID();

				// Completion time is reported for every win, including replays and wins on TV.
				levelsTimeTracker.ReportCompletedLevel(gallery.CurrentLevel, levelTimeSpentTracker.GetLevelTimeSpentFloat());

				// IsLevelCompleted is read before UnlockLevel is called for this level below, so
				// it reflects stored progress from before this win; TV skips these performance
				// logs.
				if (!PrefsDataFacade.Instance.IsLevelCompleted(packID, bundleID, levelInBundleIndex) &&
				    !PlatformRecognition.IsTV)
				{
					// wasn't completed
					SelbeDor.LevelsPerformance.SuccessFailedRatio.Success.LogAll(packID, bundleID, levelInBundleIndex);
					SelbeDor.LevelsPerformance.LevelTimeSpentSuccess.LogAll(packID, bundleID, levelInBundleIndex,
						levelUID, levelTimeSpentTracker.GetLevelTimeSpentInt());
				}

				BundleCompleteRewardController.OnLevelComplete(gallery.CurrentLevel, gallery.IsCurrentLevelNew,
					gallery.IsCurrentLevelLastInBundle);

				// Saves the unlock together with the undo controller's path for this level.
				PrefsDataFacade.Instance.UnlockLevel(gallery.CurrentLevel.BundlePack, gallery.CurrentLevel.Bundle,
					gallery.CurrentLevel.IndexInbundle, undoController.GetPath());
				levelSelector.OnLevelWin(gallery.CurrentLevel);

				player.Hide();
				guiController.OnGameplayToGalleryTransitionStart(gallery.CurrentLevel);
				// false marks a finished level; the back-button action passes true.
				gallery.OnBackToGallery(false);

				// Achievements and leaderboards
				leaderboards.TryReportScoreToLeaderboards();
				achievements.TryReportAchievements();

				// Analytics
				CAHelper.Instance.TryReportOneTimeEvent(SelbeDor.Onboarding.FirstTimes.FirstLevelFinished.LogEvent,
					"Onboarding.FirstTimes.FirstLevelFinished");

				// Any level outside pack 0 bundle 0 counts; for example, pack 0 bundle 1 reports
				// tutorial completion.
				if (gallery.CurrentLevel.BundlePack != 0 || gallery.CurrentLevel.Bundle != 0)
				{
					CAHelper.Instance.TryReportOneTimeEvent(SelbeDor.Onboarding.FirstTimes.TutorialCompleted.LogEvent,
						"Onboarding.FirstTimes.TutorialCompleted");
				}

				if (gallery.CurrentLevel.BundlePack != 0)
				{
					CAHelper.Instance.TryReportOneTimeEvent(
						SelbeDor.Onboarding.FirstTimes.NotFirstBundlePackLevelPlayed.LogEvent,
						"Onboarding.FirstTimes.NotFirstBundlePackLevelPlayed");
				}

				AdAdapter.Instance.ShowBanner();
				break;
		}
	}

	/// <summary>
	/// Each move is classified once. A rejected move uses PreviousDirection, the way the player was
	/// already going, instead of the attempted direction.
	/// </summary>
	public void OnPlayerMoveStart(PlayerMove move, bool success)
	{
		SwipeDirection direction = (success) ? move.MoveDirection : move.PreviousDirection;
		currentGameplayState = gameplayController.CheckPlayerState(direction, move.To, gallery.CurrentLevel.Visual);
		// Only successful moves enter the undo history and can trigger the win or lose handlers.
		if (success)
		{
			undoController.Add(move);

			switch (currentGameplayState)
			{
				case GameplayState.Lose:
					OnPlayerLost();
					break;
				case GameplayState.Won:
					OnPlayerWin();
					break;
			}
		}
		else
		{
			// A rejected move only pulses fields as feedback: the available ones while play goes
			// on, all of them when the position is lost; a Won result does nothing.
			switch (currentGameplayState)
			{
				case GameplayState.Normal:
					gallery.CurrentLevel.Visual.FieldsPulse.PulseAvailableFields(1f);
					break;
				case GameplayState.Lose:
					gallery.CurrentLevel.Visual.FieldsPulse.PulseAllFields();
					break;
			}
		}

		guiController.AfterPlayerMove();
	}

	public void BeforeLevelTransition()
	{
		// Resetting to Normal keeps a Won state from the finished level from rerunning the win
		// flow in AfterPlayerMove during the next level.
		currentGameplayState = GameplayState.Normal;

		player.DisableInput();
		undoController.Restart();

		guiController.OnGameRestart();

		tutorial.HideTutorials();
	}

	public void AfterLevelTransition(bool isNewLevel)
	{
		// The player is placed on the start field only when a different level is entered.
		if (isNewLevel)
		{
			player.Restart(gallery.CurrentLevel.Visual.StartField, gallery.CurrentLevel.Visual);
		}
	}

	public void BeforeLevelSpawned(Action startLevel)
	{
		// The level start is handed to the interstitial controller as a callback, so the level
		// begins only when that controller invokes it.
		interstitialPopupController.TryShow(() => startLevel());
	}

	public virtual void AfterLevelSpawned(bool wasRestarted)
	{
		DeviceStoredData.PlayedGameInThisSession = true;

		// Reloading here replaces whatever free hints the previous level left with the count from
		// prefs.
		FreeHintsCount = PrefsDataFacade.Instance.GetFreeHintsCount();
		SoundManager.Instance.OnLevelEntered(gallery.CurrentLevel.EndField.PathIndex);

		tutorial.AfterLevelSpawned(gallery.CurrentLevel.BundlePack, gallery.CurrentLevel.Bundle,
			gallery.CurrentLevel.IndexInbundle);
		guiController.OnGalleryToGameplayTransitionEnd();
		guiController.OnGameStarting();
		gameStateController.AfterLevelSpawned();

		fuelUseController.OnNewLevelStarted(wasRestarted);

		TutorialLevelsAnalytic.Instance.Restart(gallery.CurrentLevel);
        
		if (!PlatformRecognition.IsTV)
		{
			levelTimeSpentTracker.OnLevelStarted();
		}
	}

	/// <summary>
	/// Called from OnPlayerMoveStart. Input is locked here, while saving progress and leaving for
	/// the gallery wait for AfterPlayerMove.
	/// </summary>
	public void OnPlayerWin()
	{
		SoundManager.Instance.PlayLevelCompleted();

		player.DisableInput();
		guiController.OnPlayerWin();
		tutorial.OnWonLevel(gallery.CurrentLevel.BundlePack, gallery.CurrentLevel.Bundle, gallery.CurrentLevel.IndexInbundle);

		TutorialLevelsAnalytic.Instance.LogEvents();
	}

	public void OnPlayerLost()
	{
		guiController.OnPlayerLost();
	}

	public void OnBackToGallery()
	{
		// Leaving goes through the fuel controller, which is handed OnbackButtonClickedAction to
		// call.
		fuelUseController.OnBackButtonClicked(OnbackButtonClickedAction);
	}

	private void OnbackButtonClickedAction()
	{
        currentGameplayState = GameplayState.Won;

        player.DisableInput();
        guiController.AfterPlayerMove();

        player.Hide();
        guiController.OnGameplayToGalleryTransitionStart(gallery.CurrentLevel);
        // true marks a return by the back button; the win path passes false.
        gallery.OnBackToGallery(true);

        gallery.ResolveCurrentLevel();

        tutorial.HideTutorials();

        // Level ids are read after ResolveCurrentLevel, so they describe whichever level it leaves
        // current; a failure is logged only for a level never completed before, and not on TV.
        int bundlePack = gallery.CurrentLevel.BundlePack;
        int bundle = gallery.CurrentLevel.Bundle;
        int indexInBundle = gallery.CurrentLevel.IndexInbundle;
        string levelUID = gallery.CurrentLevel.GetLevelUID();

        // Update performance analytic
        if (!PrefsDataFacade.Instance.IsLevelCompleted(bundlePack, bundle, indexInBundle) && !PlatformRecognition.IsTV)
        {
            // wasn't completed
            SelbeDor.LevelsPerformance.SuccessFailedRatio.Failed.LogAll(bundlePack, bundle, indexInBundle);
            SelbeDor.LevelsPerformance.LevelTimeSpentFailed.LogAll(bundlePack, bundle, indexInBundle,
                levelUID, levelTimeSpentTracker.GetLevelTimeSpentInt());
        }

        TutorialLevelsAnalytic.Instance.LogEvents();
    }

	public void OnBackToLevelSelector()
	{
		tutorial.HideTutorials();
		guiController.OnBackToLevelSelector();
	}

	public void OnBackToBundlesButtonClicked()
	{
		director.BackToBundlesScene();
		// Marks the scene inactive right after asking the director to go back to the bundles.
		IsLevelsSceneActive = false;
	}

	public void OnScrollingToPicture(Level level)
	{
		guiController.OnScrollingToLevel(level);
	}

	/// <summary>
	/// Handle game state changings
	/// </summary>
	/// <param name="toGallery"></param>
	public void GalleryAndGameplayTransitionStart(bool toGallery)
	{
		if (toGallery)
		{
			gameStateController.GameplayToGalleryTransitionStart();
		}
		else
		{
			guiController.OnGalleryToGameplayTransitionStart();
			gameStateController.GalleryToGameplayTransitionStart();
		}
	}

	/// <summary>
	/// Handle game state changings
	/// </summary>
	/// <param name="toGallery"></param>
	public void GalleryAndGameplayTransitionEnd(bool toGallery)
	{
		if (toGallery)
		{
			// A new level, or the last one of its bundle, sends the player back to the level
			// selector after a delay, except on TV; otherwise the GUI finishes the gallery
			// transition.
			if (gallery.IsCurrentLevelNew || gallery.IsCurrentLevelLastInBundle)
			{
				if (!PlatformRecognition.IsTV)
				{
					gallery.GoToLevelSelectorWithDelay();
				}
			}
			else
			{
				guiController.OnGameplayToGalleryTransitionEnd();
			}

			// The game state reaches InGallery in both cases.
			gameStateController.GameplayToGalleryTransitionEnd();
		}
		else
		{
			// Entering gameplay reaches GalleryToGameplay2 here; InGameplay follows in
			// AfterLevelSpawned.
			gameStateController.OnPictureRemovingAnimationEnd();
		}
	}

	private void OnIAPBought(IAPProduct iap)
	{
		// Only the per-level hint purchase changes the free count, so only it triggers a reload.
		if (iap == IAPProduct.HintPerLevel)
		{
			FreeHintsCount = PrefsDataFacade.Instance.GetFreeHintsCount();
		}
	}
}
