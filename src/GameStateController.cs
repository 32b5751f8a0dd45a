/*
 * Holds the current scene state and raises OnGameStateChanged on every assignment, even when the
 * value is unchanged. Each method sets one fixed state. The methods map transitions to
 * InLevelSelector, LevelSelectorToGallery, InGallery, GalleryToGameplay1, GalleryToGameplay2,
 * InGameplay, GameplayToGallery and GalleryToLevelSelector.
 */
using System;

public class GameStateController
{
    public Action<CurrentGameState> OnGameStateChanged;

    private CurrentGameState cur;

    public CurrentGameState CurrentGameState
    {
        get { return cur; }
        private set
        {
            cur = value;
            // Invoked directly, so a handler must be attached before the first transition method
            // is called.
            OnGameStateChanged(cur);
        }
    }

    public void OnOpenLevelsScene()
    {
        CurrentGameState = CurrentGameState.InLevelSelector;
    }
	
    public void AfterLevelSpawned()
    {
        CurrentGameState = CurrentGameState.InGameplay;
    }

    public void GameplayToGalleryTransitionStart()
    {
        CurrentGameState = CurrentGameState.GameplayToGallery;
    }

    public void GalleryToGameplayTransitionStart()
    {
        CurrentGameState = CurrentGameState.GalleryToGameplay1;
    }

    public void OnPictureRemovingAnimationEnd()
    {
        CurrentGameState = CurrentGameState.GalleryToGameplay2;
    }

    public void LevelSelectorToGalleryTransitionStart()
    {
        CurrentGameState = CurrentGameState.LevelSelectorToGallery;
    }

    public void GalleryToLevelSelectorTransitionStart()
    {
        CurrentGameState = CurrentGameState.GalleryToLevelSelector;
    }

    public void GalleryToLevelSelectorTransitionEnd()
    {
        CurrentGameState = CurrentGameState.InLevelSelector;
    }

    public void LevelSelectorToGalleryTransitionEnd()
    {
        CurrentGameState = CurrentGameState.InGallery;
    }

    public void GameplayToGalleryTransitionEnd()
    {
        CurrentGameState = CurrentGameState.InGallery;
    }

}
