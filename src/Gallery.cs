/*
 * Runs the level gallery, a horizontal scroll of pictures for the levels of the current bundle,
 * which sits between the level selector and gameplay. LevelsGalleryScroll calls back into it
 * through GetObject, Activate, RemoveObjects and the scrolling callbacks. The animation callbacks
 * choose a direction from creatingPicture: OnPictureClickEvent clears it and heads toward
 * gameplay, which ends in listener.BeforeLevelSpawned. OnBackToGallery sets it and builds a frame,
 * and OnAnimationEnd then calls OnEnter. CurrentLevel, the levelsInScroll cache and the flags are
 * shared by all of these, and Init must run before any other call.
 */
using Unravel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Gallery : MonoBehaviour, AnalogPageScrollListener<Level>, AnimationListener, OnPictureClickEvent
{
    /// <summary>
    /// Handed to each spawned level's TV gallery scaler in Activate.
    /// </summary>
    public Transform cameraa;

    /// <summary>
    /// Seconds both delayed coroutines wait before starting a new level or returning to the level
    /// selector.
    /// </summary>
    [SerializeField] float delayBeforeNewLevelStarting = 0.5f;

    /// <summary>
    /// Used as the X step between scroll items in Init.
    /// </summary>
    [SerializeField] float levelsOffset;
    [SerializeField] float heightOffset;

    [SerializeField] LevelsGalleryScroll levelsGalleryScroll;
    [SerializeField] PictureCreator picturesCreator;
    [SerializeField] LevelsProviderFacade levelsProviderFacade;
    [SerializeField] GalleryBGAnimation galleryBG;
    [SerializeField] LevelSelectorToGalleryTransition levelSelectorToGalleryTransition;
    [SerializeField] ScrollContinuesDots dots;
    [SerializeField] NextLevelButton nextLevelButton;

    LevelTransitionsListener listener;

    LevelSpawner levelSpawner;
    LevelStartAnimation levelStartAnimation;
    TraceGenerator traceGenerator;

    Level lastLevel;

    /// <summary>
    /// True while returning from gameplay into the gallery and false after a picture click. It
    /// picks the branch in OnAnimationStart and OnAnimationEnd, and it stops OnBackToGallery from
    /// running twice.
    /// </summary>
    bool creatingPicture;
    /// <summary>
    /// Set only by RestartLevel and cleared by SpawnLevel and OnEnter. While set, AfterScrollingTo
    /// replays the start animation and Activate hides new visuals.
    /// </summary>
    bool restartLevel;

    GalleryGameplayTransitionListener galleryGameplayTransitionListener;

    /// <summary>
    /// Levels already spawned for the scroll, looked up by IndexInbundle. GetObject prefers them so
    /// the scroll keeps getting the same instances.
    /// </summary>
    List<Level> levelsInScroll;

    /// <summary>
    /// True only while the gallery rests on a level. It gates ScrollToNext and BackToLevelSelector.
    /// </summary>
    bool isBackAvailable;

    /// <summary>
    /// One-shot flags: AfterScrollingTo resets the gameplay one, and GoToLevelSelectorWithDelay or
    /// AfterLevelSpawned resets the selector one.
    /// </summary>
    bool breakAnimationToGameplay = false;
    bool breakAnimationToLevelSelector = false;

    bool isFirstRun;

    /// <summary>
    /// Handles kept so the Break methods can stop the pending delays.
    /// </summary>
    Coroutine delayToLevelSelector;
    Coroutine delayToGameplay;

    /// <summary>
    /// Kept through a restart so AfterLevelSpawned can report it. It is cleared by any scroll that
    /// is not a restart.
    /// </summary>
    bool retryButtonClicked;

    /// <summary>
    /// A level counts as new when its index is past the highest unlocked one, for example index 4
    /// when the highest is 3.
    /// </summary>
    public bool IsCurrentLevelNew { get { return CurrentLevel.IndexInbundle > HighestUnlockedLevelInCurrentBundle; } }
    public bool IsCurrentLevelLastInBundle { get { return CurrentLevel.IndexInbundle == CurrentBundleLenght - 1; } }
    public bool IsCurrentLevelFirstInBundle { get { return CurrentLevel.IndexInbundle == 0; } }

    public bool IsActive { get; set; }
    public static bool IsGameplayActive { get; set; }
    public Level CurrentLevel { get; private set; }

    public float HeightOffset
    {
        get { return heightOffset; }
    }

    int CurrentBundleLenght
    {
        get { return levelsProviderFacade.GetLevelsInBundleCount(LevelSelector.CurrentPackID, LevelSelector.CurrentBundleID); }
    }

    int HighestUnlockedLevelInCurrentBundle
    {
        get { return PrefsDataFacade.Instance.GetHighestLevelInBundle(LevelSelector.CurrentPackID, LevelSelector.CurrentBundleID); }
    }

    int AvailableLevelInCurrentBundle
    {
        get { return PrefsDataFacade.Instance.GetCurrentAvailableLevelInBundle(LevelSelector.CurrentPackID, LevelSelector.CurrentBundleID); }
    }

    /// <summary>
    /// Resets the state and takes the spawner, trace generator and levels provider from
    /// controllersProvider, which replaces the serialized provider.
    /// </summary>
    public void Init(LevelTransitionsListener listener, LevelsControllersProvider controllersProvider, LevelStartAnimation levelStartAnimation, GalleryGameplayTransitionListener galleryGameplayTransitionListener)
    {
        levelsInScroll = new List<Level>();
        IsGameplayActive = false;

        IsActive = false;

        this.galleryGameplayTransitionListener = galleryGameplayTransitionListener;

        this.listener = listener;

        levelSpawner = controllersProvider.GetSpawner();
        this.levelStartAnimation = levelStartAnimation;
        traceGenerator = controllersProvider.GetTraceGenerator();
        levelsProviderFacade = controllersProvider.GetLevelsProvider();

        bool cycled = false;

        if (PlatformRecognition.IsTV)
        {
            cycled = false;
        }

        levelsGalleryScroll.Init(this, new Vector3(levelsOffset, 0, 0), false, cycled);

        isBackAvailable = false;

        dots.Init();
    }

    /// <summary>
    /// Sets CurrentLevel to null, so SpawnLevel or OnEnter must set it again before anything reads
    /// it.
    /// </summary>
    public void OnEnterToNewBundle(int bundle)
    {
        levelsGalleryScroll.Clear();

        LevelSelector.CurrentBundleID = bundle;

        var bundleLenght = levelsProviderFacade.GetLevelsInBundleCount(LevelSelector.CurrentPackID, LevelSelector.CurrentBundleID);

        levelsGalleryScroll.SetNewContent(bundleLenght, null, 0, Vector3.zero);

        CurrentLevel = null;

    }

    /// <summary>
    /// The position is read before Restart, so the level is placed again where its visual stood.
    /// The restartLevel flag then sends AfterScrollingTo down the start-animation branch.
    /// </summary>
    public void RestartLevel()
    {
        restartLevel = true;

        var position = Vector3.zero;

        position = CurrentLevel.Visual.transform.position;

        CurrentLevel.Restart();
        levelsGalleryScroll.SetAsCurrent(CurrentLevel, CurrentLevel.IndexInbundle, position, true);

        OnExit();
    }

    public void OnRetryButtonClicked()
    {
        retryButtonClicked = true;
        RestartLevel();
    }

    public void ScrollToNext()
    {
        if (isBackAvailable)
        {
            OnStartScrolling();

            levelsGalleryScroll.ScrollRight();
            // Deactivating right after the scroll starts blocks more input until it lands.
            levelsGalleryScroll.Deactivate();
        }
    }

    public void ScrollToPrevious()
    {
        OnStartScrolling();

        levelsGalleryScroll.ScrollLeft();
    }

    /// <summary>
    /// Disables input on the level being left and lets the listener prepare for the transition.
    /// </summary>
    public void OnStartScrolling()
    {
        isBackAvailable = false;

        lastLevel = CurrentLevel;

        if (lastLevel != null && lastLevel.Visual != null)
        {
            lastLevel.Visual.InputModule.Disable();
        }

        listener.BeforeLevelTransition();

    }

    public void AfterScrollingTo(Level current)
    {
        var last = CurrentLevel;

        CurrentLevel = current;

        bool canAnimateWhenSame = true;

        // On TV, landing again on the same level does not auto-start it unless this is the first
        // run.
        if (PlatformRecognition.IsTV)
        {
            canAnimateWhenSame = last != CurrentLevel || isFirstRun;
        }

        TryActivateInputInCurrentLevel();

        isBackAvailable = false;

        if (!restartLevel)
        {
            retryButtonClicked = false;
        }

        if (restartLevel)
        {
            // AfterLevelSpawned unsubscribes, so the handler runs once per start.
            levelStartAnimation.OnAnimationEnd += AfterLevelSpawned;
            levelStartAnimation.OnLevelStarted(CurrentLevel.Visual);

            OnExit();
        }
        else if (IsCurrentLevelNew && !breakAnimationToGameplay && canAnimateWhenSame)
        {
            if (isFirstRun)
            {
                OnPictureClickEvent(CurrentLevel);

                // Every BaseAnimation in the scene is skipped so the first run goes straight into
                // gameplay.
                var animsToSkip = GameObject.FindObjectsOfType<BaseAnimation>();
                foreach (var item in animsToSkip)
                {
                    item.Skip();
                }
            }
            else
            { 
                delayToGameplay = StartCoroutine(RestartCurrentLevelWithDelay(delayBeforeNewLevelStarting));
            }

            OnExit();
        }
        else
        {
            // Neither a restart nor an auto-start applies, so the gallery stays idle and Back is
            // allowed.
            isBackAvailable = true;
        }

        RefreshDots(CurrentLevel.IndexInbundle);

        listener.AfterLevelTransition(restartLevel);

        // Reset on every landing, so a break affects only one scroll.
        breakAnimationToGameplay = false;

        isFirstRun = false;
    }

    public void OnBackToGallery(bool backButtonClicked)
    {
        if (!creatingPicture)
        {
            creatingPicture = true;

            if (IsCurrentLevelNew)
            {
                // New levels get an empty frame. Solved levels get a full picture, marked as a
                // retry when the return did not come from the back button.
                picturesCreator.CreateEmptyPictureFrom(CurrentLevel, this);
            }
            else
            {
                var isRetry = !backButtonClicked;

                picturesCreator.CreatePictureFrom(CurrentLevel, this, true, true, isRetry);
            }

            SetGalleryBG(false);
        }
    }

    public void AfterLevelSpawned()
    {
        levelStartAnimation.OnAnimationEnd -= AfterLevelSpawned;
        listener.AfterLevelSpawned(retryButtonClicked);

        IsGameplayActive = true;

        breakAnimationToLevelSelector = false;
    }

    /// <summary>
    /// With creatingPicture false, the transition runs toward gameplay. When true, it runs toward
    /// the gallery: it shows the level number and fully refreshes the dots.
    /// </summary>
    public void OnAnimationStart()
    {
        if (!creatingPicture && CurrentLevel.IndexInbundle <= CurrentBundleLenght)
        {
            galleryGameplayTransitionListener.GalleryAndGameplayTransitionStart(false);
        }
        else if (creatingPicture)
        {
            galleryGameplayTransitionListener.GalleryAndGameplayTransitionStart(true);

            if (!PlatformRecognition.IsTV)
            {
                CurrentLevel.Visual.InputModule.DisableNextClick();
            }

            CurrentLevel.Visual.PictureFrame.ShowLevelNumber(true);

            SetDots(CurrentLevel.IndexInbundle);

        }
    }

    /// <summary>
    /// On the gallery side it enters the level and enables input once a visual exists. On the
    /// gameplay side it asks the listener to spawn the level, passing RestartLevel as the callback.
    /// </summary>
    public void OnAnimationEnd()
    {
        if (creatingPicture)
        {
            OnEnter(CurrentLevel);

            IsActive = true;

            if (CurrentLevel.Visual != null)
            {
                TryActivateInputInCurrentLevel();
                isBackAvailable = true;
            }

            galleryGameplayTransitionListener.GalleryAndGameplayTransitionEnd(true);
        }
        else
        {
            galleryGameplayTransitionListener.GalleryAndGameplayTransitionEnd(false);

            listener.BeforeLevelSpawned(RestartLevel);
        }
    }

    public void GoToLevelSelectorWithDelay()
    {
        OnExit();

        if (!breakAnimationToLevelSelector)
        {
            delayToLevelSelector = StartCoroutine(BackToLevelSelectorWithDelay(delayBeforeNewLevelStarting));
        }

        // Cleared either way, so a break skips only one return.
        breakAnimationToLevelSelector = false;
    }

    public void OnPictureClickEvent(Level sender)
    {
        nextLevelButton.Hide();
        SoundManager.Instance.PlayNextLevelButtonClicked();

        // Clearing this sends the next animation callbacks down the gameplay branch.
        creatingPicture = false;
        CurrentLevel.Visual.InputModule.Disable();

        if (IsCurrentLevelNew)
        {
            CurrentLevel.Visual.Hide();
        }

        picturesCreator.RemovePictureFrom(CurrentLevel, this);

        galleryBG.OnExit();
        OnExit();
    }

    public void SetGalleryBG(bool instant)
    {
        galleryBG.OnEnter(!instant);
    }

    /// <summary>
    /// The Level is fetched again from the provider by pack, bundle and index instead of using the
    /// argument. On the first run, input is left to AfterScrollingTo.
    /// </summary>
    public void SpawnLevel(Level level, Vector3 position, bool isFirstRun)
    {
        this.isFirstRun = isFirstRun;

        restartLevel = false;
        CurrentLevel = levelsProviderFacade.GetLevel(level.BundlePack, level.Bundle, level.IndexInbundle);

        levelsGalleryScroll.SetAsCurrent(CurrentLevel, CurrentLevel.IndexInbundle, position, true);

        if (!isFirstRun)
        {
            TryActivateInputInCurrentLevel();
        }
    }

    public void OnEnter(Level level, bool startIfNew = false)
    {
        restartLevel = false;

        IsGameplayActive = false;

        CurrentLevel = level;

        if (PlatformRecognition.IsTV)
        {
            var count = DBs.BundlePackInfosDB.BundlePackInfos[CurrentLevel.BundlePack].BundleInfos[CurrentLevel.Bundle].LevelsInfo.Levels.Count;

            if (CurrentLevel.IndexInbundle == count - 1)
            {
                levelsGalleryScroll.SetAvaialbleObjectsCount(count);
            }
            else
            {
                // On TV the scroll reaches the whole bundle at its last level. Otherwise it
                // reaches two past the highest unlocked, for example 5 items when that is 3.
                levelsGalleryScroll.SetAvaialbleObjectsCount(HighestUnlockedLevelInCurrentBundle + 2);
            }
        }

        // The scroll position takes the visual's X and Z with the camera Y from the selector
        // transition.
        levelsGalleryScroll.SetAsCurrent(CurrentLevel, CurrentLevel.IndexInbundle, CurrentLevel.Visual.transform.position.ChangeY(levelSelectorToGalleryTransition.CameraPosition.y), false);

        if(!IsCurrentLevelNew || !startIfNew)
        {
            levelsGalleryScroll.Activate();
        }
        else
        {
            // A new level that should start keeps only itself, and the scroll stays inactive.
            levelsGalleryScroll.ClearExcludingOnlyCurrent();
        }
    }

    /// <summary>
    /// Requires CurrentLevel to be set. It stops the scroll and input, and on TV navigation, then
    /// drops every scroll item except the current one.
    /// </summary>
    public void OnExit()
    {
        levelsGalleryScroll.Deactivate();

        IsActive = false;

        if (CurrentLevel.Visual != null)
        {
            CurrentLevel.Visual.InputModule.Disable();

            if (PlatformRecognition.IsTV)
            {
                CurrentLevel.Visual.GetComponent<LevelNavigationComponent>().Deactivate();
                Singleton<MenuNavigation.NavigationController>.Instance.DeactivateCurrent();
            }
        }
        
        levelsGalleryScroll.ClearExcludingOnlyCurrent();
    }

    public void OnExitFromLevelsScene()
    {
        levelsGalleryScroll.ClearAll();
        levelsInScroll.Clear();
    }

    public void BackToLevelSelector()
    {
        // Leaves only when the gallery is idle.
        if (isBackAvailable)
        {
            levelSelectorToGalleryTransition.GoToLevelSelector(CurrentLevel);

            levelsInScroll.Clear();
        }
    }

    public void OnBackToLevelSelector()
    {
        levelsGalleryScroll.ClearAll();
        levelsInScroll.Clear();
    }

    public void ResolveCurrentLevel()
    {
        // Replays the saved solution so a solved level shows its finished state.
        if (!IsCurrentLevelNew)
        {
            var solution = new LevelResolver(traceGenerator);
            solution.Resolve(CurrentLevel, PrefsDataFacade.Instance.GetLevelSolution(LevelSelector.CurrentPackID, LevelSelector.CurrentBundleID, CurrentLevel.IndexInbundle));
        }
    }

    void TryActivateInputInCurrentLevel()
    {
        if (CurrentLevel.Visual != null)
        {
            // Passes this gallery to the input module.
            CurrentLevel.Visual.InputModule.Enable(this);            
        }

        SelectObjectOnTV(CurrentLevel.Visual);
    }

    void SelectObjectOnTV(VisualLevel visual)
    {
        if (PlatformRecognition.IsTV && visual != null)
        {
            Singleton<MenuNavigation.NavigationController>.Instance.Activate(visual.GetComponent<LevelNavigationComponent>());
        }
    }

    IEnumerator RestartCurrentLevelWithDelay(float delay)
    {
        yield return CommonMethods.WaitForUnscaledSeconds(delay);
        
        OnPictureClickEvent(CurrentLevel);
    }

    IEnumerator BackToLevelSelectorWithDelay(float delay)
    {
        yield return CommonMethods.WaitForUnscaledSeconds(delay);

        levelSelectorToGalleryTransition.GoToLevelSelector(CurrentLevel);
    }


    /// <summary>
    /// Spawns the level the scroll asks for only if it is not cached or its visual is gone, with Y
    /// flattened to 0. A restart hides it. A level past the highest unlocked gets a frame and is
    /// hidden. Any other level has its saved solution replayed and is pictured with no listener.
    /// </summary>
    public void Activate(Level level, Vector3 position)
    {
        Level temp = levelsInScroll.FirstOrDefault(x => x.IndexInbundle == level.IndexInbundle);

        if (temp == null || temp.Visual == null)
        {
            levelSpawner.SpawnLevelAt(level, position.ChangeY(0), true);

            // Added only when absent, so the cache holds one entry per index.
            if (temp == null)
            {
                levelsInScroll.Add(level);
            }

            level.Visual.InputModule.Disable();

            if (restartLevel)
            {
                level.Visual.Hide();
            }
            else
            {
                if (level.IndexInbundle > HighestUnlockedLevelInCurrentBundle)
                {
                    picturesCreator.CreatePictureFrom(level);
                    level.Visual.Hide();
                }
                else
                {
                    var traceGenerator = new LevelResolver(this.traceGenerator);
                    traceGenerator.Resolve(level, PrefsDataFacade.Instance.GetLevelSolution(LevelSelector.CurrentPackID, LevelSelector.CurrentBundleID, level.IndexInbundle));

                    picturesCreator.CreatePictureFrom(level, null, false, true);
                }
            }

            if (PlatformRecognition.IsTV)
            {
                level.Visual.GalleryScaler_TV.TurnOn(cameraa);
            }
        }
    }

    /// <summary>
    /// Returns the cached instance when one exists. Otherwise it asks the provider for the current
    /// pack and bundle.
    /// </summary>
    public Level GetObject(int index)
    {
        var level = levelsInScroll.FirstOrDefault(x => x.IndexInbundle == index);

        if (level != null)
        {
            return level;
        }

        return levelsProviderFacade.GetLevel(LevelSelector.CurrentPackID, LevelSelector.CurrentBundleID, index);
    }

    /// <summary>
    /// Drops each level from the cache and removes its visual if one exists.
    /// </summary>
    public void RemoveObjects(List<Level> objectsToRemove)
    {
        foreach (var item in objectsToRemove)
        {
            levelsInScroll.Remove(item);

            if (item.Visual != null)
            {
                item.Visual.Remove();
            }
        }
    }

    /// <summary>
    /// Heading to a level past the highest unlocked hides the next button and deactivates the
    /// scroll. On TV this is skipped when the target is already current.
    /// </summary>
    public void OnStartAutoscrollingTo(Level currentObject)
    {
        listener.OnScrollingToPicture(currentObject);

        bool selectAndHide = true;

        if (PlatformRecognition.IsTV)
        {
            selectAndHide = currentObject != CurrentLevel;
        }

        if (currentObject.IndexInbundle > HighestUnlockedLevelInCurrentBundle && selectAndHide)
        {
            nextLevelButton.Hide();
            levelsGalleryScroll.Deactivate();
        }
    }

    public void OnTransitionFromLevelSelectorStart(int indexInBundle)
    {
        SetDots(indexInBundle);
    }

    /// <summary>
    /// Full refresh using the bundle length, the index and the available level.
    /// </summary>
    void SetDots(int indexInBundle)
    {
        dots.Refresh(CurrentBundleLenght, indexInBundle, AvailableLevelInCurrentBundle);
    }

    /// <summary>
    /// Updates only the highlighted index.
    /// </summary>
    void RefreshDots(int indexInBundle)
    {
        dots.Refresh(indexInBundle);
    }

    public void OnScrollingAbove(Level temp)
    {
        RefreshDots(temp.IndexInbundle);

        SelectObjectOnTV(temp.Visual);
    }

    public void BreakAnimationToGameplay()
    {
        if (delayToGameplay != null)
        {
            StopCoroutine(delayToGameplay);
            delayToGameplay = null;
        }

        breakAnimationToGameplay = true;
    }

    public void BreakAnimationToLevelSelector()
    {
        if (delayToLevelSelector != null)
        {
            StopCoroutine(delayToLevelSelector);
            delayToLevelSelector = null;
        }

        breakAnimationToLevelSelector = true;
    }

    /// <summary>
    /// Unlike BreakAnimationToLevelSelector, it leaves the flag unset, so a later
    /// GoToLevelSelectorWithDelay still schedules.
    /// </summary>
    public void BreakCurrentDelay()
    {
        if (delayToLevelSelector != null)
        {
            StopCoroutine(delayToLevelSelector);
            delayToLevelSelector = null;
        }
    }
}
