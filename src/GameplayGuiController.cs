/*
 * Drives the gameplay HUD: button interactability, the icon sets for gameplay, gallery and level
 * selector, and the next-level button, in response to calls from the game director and transition
 * code. RefreshUndoButton recomputes the undo button from undo availability and isHintActive,
 * including when the static UndoController.OnUndoUsed event fires while the component is enabled.
 * Next-level and gallery icon choices compare the level index with the highest-available and
 * highest-completed indices from prefs and with the bundle size from the levels provider.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayGuiController : MonoBehaviour
{
	[SerializeField]
	private BaseAnimation restartIconAnimation;

	[SerializeField]
	private Button restartButton;

	[SerializeField]
	private Button undoButton;

	[SerializeField]
	private Button hintButton;

	[SerializeField]
	private Button backButton;

	[SerializeField]
	private BackButton backButtonController;

	[SerializeField]
	private InOutAnimation gameplayIconsAnimations;

	[SerializeField]
	private InOutAnimation galleryIconsAnimations;

	[SerializeField]
	private InOutAnimation levelSelectorIconsAnimations;

	[SerializeField]
	private NextLevelButton nextLevelButton;

	[SerializeField]
	private BackButtonColorController backButtonColorController;

	[SerializeField]
	private GUI_GalleryBundleStats bundleStats;

	private UndoController undoController;

	private LevelsProviderFacade levelsProvider;

	/// <summary>
	/// True between OnHintAnimationStart and OnHintAnimationEnd; keeps undo disabled while a hint
	/// plays.
	/// </summary>
	private bool isHintActive;

	public void Init(UndoController undoController, LevelsProviderFacade levelsProvider, GameStateController gameStateController)
	{
		this.undoController = undoController;
		this.levelsProvider = levelsProvider;
		backButtonController.Init(gameStateController, backButton);
	}

	/// <summary>
	/// Subscribing here and removing in OnDisable ties undo refreshes to the component being
	/// enabled.
	/// </summary>
	private void OnEnable()
	{
		UndoController.OnUndoUsed += OnUndoUsed;
	}

	private void OnDisable()
	{
		UndoController.OnUndoUsed -= OnUndoUsed;
	}

	public void OnGameRestart()
	{
		SoundManager.Instance.StopRefreshSpinning();

		restartIconAnimation.PauseAnimation();
		// The hint button stays off until OnGameStarting enables it once the level has spawned.
		hintButton.interactable = false;

		RefreshUndoButton();
	}

	public void OnPlayerLost()
	{
		SoundManager.Instance.PlayRefreshSpinning();

		// A lost position starts the restart icon spinning with its sound; undo, a restart and
		// leaving gameplay stop it.
		restartIconAnimation.UnPauseAnimation();


		RefreshUndoButton();
	}

	public void AfterPlayerMove()
	{
		RefreshUndoButton();
	}

	private void OnUndoUsed()
	{
		SoundManager.Instance.StopRefreshSpinning();

		restartIconAnimation.PauseAnimation();

		RefreshUndoButton();
	}

	private void RefreshUndoButton()
	{
		undoButton.interactable = undoController.IsUndoAvailable && !isHintActive;
	}

	public void OnPlayerWin()
	{
		hintButton.interactable = false;
		restartButton.interactable = false;

		RefreshUndoButton();
	}

	public void OnGameStarting()
	{
		hintButton.interactable = true;
		restartButton.interactable = true;

		RefreshUndoButton();
	}

	public void OnGalleryToGameplayTransitionStart()
	{
		galleryIconsAnimations.Out();
		backButtonColorController.AnimToGameplay();
		nextLevelButton.Hide();
	}

	public void OnGameplayToGalleryTransitionStart(Level level)
	{
		SoundManager.Instance.StopRefreshSpinning();

		gameplayIconsAnimations.Out();
		backButtonColorController.AnimToGallery();

		// Gallery icons show only when the level is not the highest available in its bundle, or
		// always on TV; the next-level button appears only for the highest completed level that is
		// not the last.
		if (!IsLevelHighestAvailableInBundle(level) || PlatformRecognition.IsTV)
		{
			galleryIconsAnimations.In();
			if (IsLevelHighestCompletedInBundle(level) && !IsLevelLastInBundle(level))
			{
				nextLevelButton.Display();
			}
		}

		hintButton.interactable = false;
		restartButton.interactable = false;
		undoButton.interactable = false;
	}

	public void OnGalleryToGameplayTransitionEnd()
	{
		gameplayIconsAnimations.In();
	}

	public void OnGameplayToGalleryTransitionEnd()
	{
	}

	public void OnGalleryToLevelSelectorTransitionStart()
	{
		levelSelectorIconsAnimations.In();
		galleryIconsAnimations.Out();
		backButtonColorController.AnimToLevelSelector();

		bundleStats.Show();
	}

	public void OnLevelSelectorToGalleryTransitionStart(Level level)
	{
		int highestAvailableInBundle =
			PrefsDataFacade.Instance.GetCurrentAvailableLevelInBundle(level.BundlePack, level.Bundle);

		levelSelectorIconsAnimations.Out();
		backButtonColorController.AnimToGallery();

		// Same rule as when leaving gameplay, but without the TV exception.
		if (level.IndexInbundle != highestAvailableInBundle)
		{
			galleryIconsAnimations.In();
			if (IsLevelHighestCompletedInBundle(level) && !IsLevelLastInBundle(level))
			{
				nextLevelButton.Display();
			}
		}

		bundleStats.Hide();
	}

	public void OnHintAnimationStart()
	{
		isHintActive = true;

		RefreshUndoButton();

		restartButton.interactable = false;
		backButton.interactable = false;
		hintButton.interactable = false;
	}

	public void OnHintAnimationEnd()
	{
		isHintActive = false;

		RefreshUndoButton();

		restartButton.interactable = true;
		backButton.interactable = true;
		hintButton.interactable = true;
	}

	public void BeforeLevelSpawned()
	{
		hintButton.interactable = false;
	}

	/// <summary>
	/// Called while scrolling the gallery, so the next-level button follows the level in view.
	/// </summary>
	public void OnScrollingToLevel(Level level)
	{
		if (IsLevelHighestCompletedInBundle(level) && !IsLevelLastInBundle(level))
		{
			nextLevelButton.Display();
		}
		else
		{
			nextLevelButton.Hide();
		}
	}

	public void OnBackToLevelSelector()
	{
		nextLevelButton.Hide();
	}

	private bool IsLevelHighestAvailableInBundle(Level level)
	{
		var indexFromPrefs =
			PrefsDataFacade.Instance.GetCurrentAvailableLevelInBundle(level.BundlePack, level.Bundle);

		return level.IndexInbundle == indexFromPrefs;
	}

	private bool IsLevelHighestCompletedInBundle(Level level)
	{
		var indexFromPrefs = PrefsDataFacade.Instance.GetHighestLevelInBundle(level.BundlePack, level.Bundle);
		return level.IndexInbundle == indexFromPrefs;
	}

	private bool IsLevelLastInBundle(Level level)
	{
		// Indices are zero-based: with 12 levels, index 11 is the last.
		return levelsProvider.GetLevelsInBundleCount(level.BundlePack, level.Bundle) - 1 == level.IndexInbundle;
	}

	public void OnOpenNewBundle()
	{
		backButton.interactable = true;
		backButtonColorController.OnEnterToBundle();
	}

	public void OnCloseBundle()
	{
		backButton.interactable = false;
	}

	/// <summary>
	/// The back button is locked both as a Button and through its controller while the hints store
	/// is open.
	/// </summary>
	public void OnHintsStoreOpened()
	{
		backButton.interactable = false;
		backButtonController.Disable();
	}

	public void OnHintsStoreClosed()
	{
		backButton.interactable = true;
		backButtonController.Enable();
	}
}
