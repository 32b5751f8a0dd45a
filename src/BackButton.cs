/*
 * Routes the back action, from the UI button or the TV remote's Menu button, according to the
 * current game state. In settled states it hands off to the gallery and the director for
 * navigation. During a transition it breaks the running animation, raises Time.timeScale to 100
 * and skips every BaseAnimation in the scene. It then re-runs the same dispatch four frames later
 * against whatever state is current by then. Any game state change sets the time scale back to 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BackButton : MonoBehaviour
{
	[SerializeField]
	private Gallery gallery;

	[SerializeField]
	private GameDirector director;

	[SerializeField]
	private LevelSelector levelSelector;

	private GameStateController gameStateController;

	private Button backButton;

	private Coroutine backButtonCor;

	/// <summary>
	/// Must run before any back press, because the dispatch reads gameStateController and the
	/// remote handler reads backButton.
	/// </summary>
	public void Init(GameStateController gameStateController, Button backButton)
	{
		this.gameStateController = gameStateController;
		this.backButton = backButton;
		gameStateController.OnGameStateChanged += OnGameStateChanged;
		if (PlatformRecognition.IsTV)
		{
			// On TV, Enable adds another remote subscription on top of this one and Disable
			// removes one, so each press fires once per subscription still held.
			AppleRemoteController.OnButtonClick += OnAppleRemoteButtonClick;
		}
	}

	public void Disable()
	{
		if (PlatformRecognition.IsTV)
		{
			AppleRemoteController.OnButtonClick -= OnAppleRemoteButtonClick;
		}
	}

	public void Enable()
	{
		if (PlatformRecognition.IsTV)
		{
			AppleRemoteController.OnButtonClick += OnAppleRemoteButtonClick;
		}
	}

	public void OnBackButtonClicked()
	{
		switch (gameStateController.CurrentGameState)
		{
		case CurrentGameState.InLevelSelector:
			director.OnBackToBundlesButtonClicked();
			break;
		case CurrentGameState.InGallery:
			gallery.BreakCurrentDelay();
			if (PlatformRecognition.IsTV)
			{
				// While a delayed retry from a transition case is pending, the gallery exit is
				// skipped. The retry clears backButtonCor before calling back in, so its own pass
				// does go through.
				if (backButtonCor == null)
				{
					gallery.OnExit();
					gallery.OnExitFromLevelsScene();
					director.OnBackToBundlesButtonClicked();
				}
			}
			else
			{
				gallery.BackToLevelSelector();
				director.OnBackToLevelSelector();
			}
			break;
		case CurrentGameState.InGameplay:
			director.OnBackToGallery();
			break;
		case CurrentGameState.LevelSelectorToGallery:
			gallery.BreakAnimationToGameplay();
			levelSelector.HideLevels();
			SkipAllAnimations();
			backButtonCor = StartCoroutine(BackWithDelay());
			break;
		case CurrentGameState.GalleryToLevelSelector:
		case CurrentGameState.GalleryToGameplay1:
		case CurrentGameState.GalleryToGameplay2:
		case CurrentGameState.GameplayToGallery:
			gallery.BreakAnimationToLevelSelector();
			SkipAllAnimations();
			backButtonCor = StartCoroutine(BackWithDelay());
			break;
		default:
			break;
		}
	}

	private void OnAppleRemoteButtonClick(AppleRemoteController.Buttons button)
	{
		if (backButton.IsInteractable() && button == AppleRemoteController.Buttons.Menu && director.IsLevelsSceneActive)
		{
			OnBackButtonClicked();
		}
	}

	private void SkipAllAnimations()
	{
		// Time stays scaled by 100 until OnGameStateChanged resets it to 1.
		Time.timeScale = 100f;
		BaseAnimation[] array = Object.FindObjectsOfType<BaseAnimation>();
		foreach (BaseAnimation baseAnimation in array)
		{
			baseAnimation.Skip();
		}
	}

	private IEnumerator BackWithDelay()
	{
		// Each null yield waits one frame, so this delay counts four frames and does not depend on
		// the raised time scale.
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		// This is cleared before re-dispatching so that the InGallery TV branch is not blocked and
		// a further transition case can start a new retry.
		backButtonCor = null;
		OnBackButtonClicked();
	}

	private void OnGameStateChanged(CurrentGameState state)
	{
		Time.timeScale = 1f;
	}
}
