/*
 * Runs the level-selection screen for one bundle. The bundle's levels are split into packs, and
 * each pack is laid out as a grid by the grid spawner, one scroll offset apart. The scroll then
 * calls back into this class as packs are activated, scrolled over and settled on. Clicking a
 * picture sends a fresh copy of that level to the gallery through the transition object, which in
 * turn calls OnExit, OnAnimationToGalleryStart, OnBackFromGallery and OnEnter. The shared state is
 * the static pack and bundle IDs, bundlePacks and the current pack with its index. Init must run
 * first because it stores the gallery and sets up the scroll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static CommonExtensions;
using static CommonMethods;

public class LevelSelector : MonoBehaviour, AnalogPageScrollListener<LevelsPack>, OnPictureClickEvent
{
    /// <summary>
    /// Static so the chosen bundle pack survives between selector instances; callers read it
    /// through the clamped property.
    /// </summary>
    private static int currentPackID;
    private static int currentBundlePackID = 0;

    public static int CurrentPackID
    {
        // Clamped so a stale stored value still maps to an existing bundle pack, e.g. a stored 5
        // with 3 bundle packs reads as 2.
        get { return Mathf.Clamp(currentPackID, 0, DBs.BundlePackInfosDB.BundlePackInfos.Count - 1); }
        set { currentPackID = value; }
    }
    public static int CurrentBundleID
    {
        // Clamped against the number of bundles in the current bundle pack, not against any fixed
        // count.
        get { return Mathf.Clamp(currentBundlePackID, 0, DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().BundleInfos.Count - 1); }
        set { currentBundlePackID = value; }
    }

    /// <summary>
    /// The tutorial is the first bundle of the first bundle pack.
    /// </summary>
    public static bool IsInTutorial { get { return CurrentPackID == 0 && CurrentBundleID == 0; } }
    [SerializeField] LevelsGridSpawner gridSpawner;
    [SerializeField] LevelSelectorScroll scroll;
    [SerializeField] Vector3 oneScrollOffset;
    [SerializeField] LevelSelectorToGalleryTransition levelTransition;
    [SerializeField] ScrollPageDots levelSelectorPageDots;
    [SerializeField] LevelSelectorBundleName bundleName;
    [SerializeField] LevelSelectorStartButton levelSelectorStartButton;
    [SerializeField] Button backButton;

    Gallery gallery;

    BundlePacks bundlePacks;
    LevelsPack currentPack;
    LevelsPack lastPack;
    /// <summary>
    /// Position of currentPack in bundlePacks, kept in step by OnNewBundleEnter and
    /// AfterScrollingTo.
    /// </summary>
    int currentPackIndex;

    bool isSelectorActive;
    /// <summary>
    /// Set only while RunFirstLevel runs; it makes GoToGallery skip the animation and
    /// OnAnimationToGalleryStart hide the levels at once.
    /// </summary>
    bool isFirstRun = false;

    int AvailableLevelInCurrentBundle
    {
        get
        {
            // Index within the bundle of the level the saved progress says is playable next.
            return Singleton<PrefsDataFacade>.Instance.GetCurrentAvailableLevelInBundle(CurrentPackID, CurrentBundleID);
        }
    }
    int HighestUnlockedPackIndex
    {
        // Pack holding that level; it drives the page dot colours and which pack blinks.
        get { return bundlePacks.GetPackIndexForLevel(AvailableLevelInCurrentBundle); }
    }
    /// <summary>
    /// Pending delayed hide, kept so HideLevels can cancel it before hiding immediately.
    /// </summary>
    Coroutine hideLevelsCor;
    public bool IsSelectorActive { get { return isSelectorActive; } }
    
    /// <summary>
    /// Opens the first bundle and then closes it straight away, so the scroll, page dots and start
    /// button are set up while the selector ends inactive. CloseSelector also destroys the packs
    /// again, so each later OpenSelector builds its own.
    /// </summary>
    public void Init(Gallery gallery, LevelsControllersProvider levelsControllers)
    {
        this.gallery = gallery;
        gridSpawner.Init(levelsControllers);
        scroll.Init(this, oneScrollOffset, false, false);
        currentPackIndex = 0;
        levelSelectorPageDots.Init();
        OpenSelector(0, 0);
        DisableInputInPack(currentPack);
        CloseSelector();
        if (!PlatformRecognition.IsTV)
            levelSelectorStartButton.Init(this);
    }

    public void OpenSelector(int bundlePackID, int bundleID)
    {
        // Clearing the packs first leaves bundlePacks null, which makes OnNewBundleEnter build and
        // spawn every pack for the new bundle.
        RestartAllPacks();
        CurrentPackID = bundlePackID;
        CurrentBundleID = bundleID;
        // Raised only after the new IDs are stored, so listeners such as the coloured dots read
        // the new bundle.
        BundlesSceneManager.OnBundleSelect();

        int lastAvailableLevel = Singleton<PrefsDataFacade>.Instance.GetHighestLevelInBundle(bundlePackID, bundleID);

        // The highest level decides which pack the view opens on.
        OnNewBundleEnter(bundlePackID, bundleID, lastAvailableLevel, Vector3.zero);
        StartLoopAnimationInActiveLevel(0);
        bundleName.OnEnterToBundle(bundleID);
        OnEnter();
    }

    public void RunFirstLevel()
    {
        // Cleared again after the click is handled, so only this call runs without transition
        // animation.
        isFirstRun = true;
        int startLevel = 0;

        if (PlatformRecognition.IsTV)
            startLevel = Singleton<PrefsDataFacade>.Instance.GetHighestLevelInBundle(CurrentPackID, CurrentBundleID);

        // A negative value from prefs becomes level 0.
        startLevel = Mathf.Max(startLevel, 0);
        OnPictureClickEvent(bundlePacks.GetLevel(startLevel));
        isFirstRun = false;
    }

    void StartLoopAnimationInActiveLevel(float delay)
    {
        // Any exception while finding the level or starting the blink is ignored, and the level
        // then gets no loop animation.
        try
        {
            GetCurrentActiveLevel().Visual.LoopBlink(delay);
        }
        catch (Exception) { }
    }

    Level GetCurrentActiveLevel()
    {
        // Converts the bundle-wide level index to a pack, then to the level's index inside that
        // pack.
        int highestLevel = AvailableLevelInCurrentBundle;
        LevelsPack pack = bundlePacks.GetPackWithLevel(highestLevel);
        return pack.GetLevel(pack.GetLevelIndexInPack(highestLevel));
    }

    public void CloseSelector()
    {
        RestartAllPacks();
        DisableInputInPack(currentPack);
        levelSelectorPageDots.Remove();
        OnExit();
    }

    /// <summary>
    /// True only during OnBackFromGallery; AfterScrollingTo checks it so the start button is not
    /// enabled by a scroll that finishes inside that call.
    /// </summary>
    bool backfromGallery = false;
    public void OnBackFromGallery(Level level)
    {
        backfromGallery = true;
        // bundlePacks already exists here, so only the pack holding the level is respawned, placed
        // around the current camera position.
        OnNewBundleEnter(level.BundlePack, level.Bundle, level.IndexInbundle, level.Visual.transform.position);
        DisableInputInPacks(bundlePacks.GetPacks());
        StartLoopAnimationInActiveLevel(0.4f);
        backfromGallery = false;
    }

    public void OnNewBundleEnter(int bundlePack, int bundle, int level, Vector3 pos)
    {
        // With packs present the layout is centred on the camera, otherwise on the scroll's x and
        // z with y set to 0.
        Vector3 startPos = Vector3.zero;
        if (bundlePacks != null) startPos = levelTransition.CameraPosition;
        else startPos = scroll.transform.position.ChangeY(0);

        bool needCenterGeneratePacks = false;

        if (bundlePacks == null)
        {
            LevelsPackProvider packProvider = new LevelsPackProvider(DBs.BundlePackInfosDB);
            bundlePacks = packProvider.GetPacks(bundlePack, bundle, gridSpawner.GridSize.Multiply);
            scroll.SetNewContent(bundlePacks.GetPacks().Count, bundlePacks.GetPacks()[0], 0, levelTransition.CameraPosition.ChangeY(levelTransition.CameraPosition.y));
            needCenterGeneratePacks = true;
        }

        // Pack i is placed at startPos plus (i - packIndex) scroll offsets. For example, with
        // packIndex 2 and an offset of (20,0,0), pack 0 sits 40 units left of startPos and pack 2
        // sits at startPos.
        int packIndex = bundlePacks.GetPackIndexForLevel(level);
        for (int i = 0; i < bundlePacks.PacksCount; i++)
        {
            Vector3 offset = startPos + (i - packIndex) * oneScrollOffset;
            // A fresh build spawns every pack, while a return from the gallery respawns only the
            // target pack.
            if (needCenterGeneratePacks || i == packIndex)
            {
                gridSpawner.Spawn(bundlePacks.GetPack(i), offset);
            }

            if (i == packIndex)
            {
                currentPack = bundlePacks.GetPack(i);
                currentPackIndex = i;
                scroll.SetAsCurrent(currentPack, currentPackIndex, startPos.ChangeY(levelTransition.CameraPosition.y), true);
            }
        }
    }

    /// <summary>
    /// Input is enabled only on the pack in view, and the page dots get the current, highest
    /// unlocked and total pack counts.
    /// </summary>
    public void OnEnter()
    {
        if(!PlatformRecognition.IsTV)
            levelSelectorStartButton.Setup(CurrentPackID, CurrentBundleID);
        isSelectorActive = true;
        EnableInputInCurrentPack();
        levelSelectorPageDots.Display(currentPackIndex, HighestUnlockedPackIndex, bundlePacks.PacksCount);
        gallery.SetGalleryBG(true);
        scroll.Activate();

        if (!PlatformRecognition.IsTV)
            levelSelectorStartButton.Enable();
    }


    /// <summary>
    /// Input on the current pack is turned off so pictures can't be clicked while the selector is
    /// inactive.
    /// </summary>
    public void OnExit()
    {
        isSelectorActive = false;
        scroll.Clear();
        scroll.Deactivate();

        DisableInputInPack(currentPack);
    }

    public Vector3 GetOffsetToLevelInPack(Vector3 position, int bundle, int level)
    {
        // Finds the pack by index within the bundle, then matches the level by bundle and index to
        // return the vector from position to that grid picture.
        LevelsPack pack = bundlePacks.GetPackWithLevel(level);
        Level selectLevel = pack.GetLevels().FirstOrDefault(x => x.Bundle == bundle && x.IndexInbundle == level);
        return selectLevel.Visual.transform.position - position;
    }

    public void OnLevelWin(Level level)
    {
        gridSpawner.RefreshPictureIfRequidred(level, bundlePacks);
    }

    private void EnableInputInCurrentPack()
    {
        foreach (var level in currentPack.GetLevels())
        {
            // Locked levels never receive click input.
            if (currentPack.GetLevelInfo(level).State != LevelState.Lock)
                level.Visual.InputModule.Enable(this);
        }
    }

    private void DisableInputInPacks(List<LevelsPack> packs)
    {
        foreach (var item in packs)
        {
            DisableInputInPack(item);
        }
    }

    private void DisableInputInPack(LevelsPack pack)
    {
        pack.GetLevels().ForEach(x =>x.Visual.InputModule.Disable());
    }

    /// <summary>
    /// Input on the pack being left and the buttons stay off until AfterScrollingTo settles on a
    /// pack.
    /// </summary>
    public void OnStartScrolling()
    {
        if (!PlatformRecognition.IsTV)
        {
            levelSelectorStartButton.Disable();
            backButton.interactable = false;
        }
        lastPack = currentPack;
        if (lastPack != null) DisableInputInPack(lastPack);
    }

    public void AfterScrollingTo(LevelsPack pack)
    {
        if (!PlatformRecognition.IsTV)
            backButton.interactable = true;
        currentPack = pack;
        currentPackIndex = bundlePacks.GetPacks().IndexOf(pack);
        levelSelectorPageDots.Refresh(currentPackIndex, HighestUnlockedPackIndex);
        EnableInputInCurrentPack();

        // Set by StartLastLevel; once the scroll arrives, the playable level starts instead of the
        // start button being offered, and the flag is reset either way.
        if (autoStartLevelAfterScrolling)
        {
            StartLastAvailableLevel();
        }
        else if (!backfromGallery && !PlatformRecognition.IsTV)
        {
            levelSelectorStartButton.Enable();
        }
        autoStartLevelAfterScrolling = false;
    }

    public void RemoveObjects(List<LevelsPack> objectsToRemove) { }

    /// <summary>
    /// The grid picture is not animated itself. A copy made by GetLevelLike at the same place and
    /// scale goes to the gallery, and the original is parked far away so it isn't seen behind the
    /// copy.
    /// </summary>
    public void OnPictureClickEvent(Level sender)
    {
        sender.Visual.EndLoopAnimation();
        Level newSender = gridSpawner.GetLevelLike(sender, bundlePacks.GetPackWithLevel(sender.IndexInbundle));
        GoToGallery(newSender);
        sender.Visual.SetPosition(Vector3.one*9999);
        levelSelectorPageDots.Hide();

        if(!PlatformRecognition.IsTV)
        {
            levelSelectorStartButton.Hide();
            levelSelectorStartButton.Disable();
        }
    }

    bool autoStartLevelAfterScrolling;
    /// <summary>
    /// A positive toScroll (current pack after the target) calls ScrollLeft once per pack of
    /// distance, otherwise ScrollRight. For example, current 3 and target 1 gives two ScrollLeft
    /// calls, and the level starts in AfterScrollingTo.
    /// </summary>
    public void StartLastLevel()
    {
        int levelPackIndex = bundlePacks.GetPackIndexForLevel(AvailableLevelInCurrentBundle);
        int toScroll = (currentPackIndex - levelPackIndex);

        if (toScroll != 0)
        {
            autoStartLevelAfterScrolling = true;
            for (int i = 0; i < Mathf.Abs(toScroll); i++)
            {
                if (Mathf.Sign(toScroll) > 0)
                {
                    scroll.ScrollLeft();
                }
                else
                {
                    scroll.ScrollRight();
                }
            }
        }
        else
        {
            StartLastAvailableLevel();
        }
    }

    void StartLastAvailableLevel()
    {
        Level level = bundlePacks.GetLevel(AvailableLevelInCurrentBundle);
        OnPictureClickEvent(level);
    }

    /// <summary>
    /// Cancels any pending delayed hide so it can't fire later, then parks every level visual far
    /// away at unit scale.
    /// </summary>
    public void HideLevels()
    {
        if (hideLevelsCor != null)
        {
            StopCoroutine(hideLevelsCor);
            hideLevelsCor = null;
        }

        foreach (LevelsPack pack in bundlePacks)
        {
            foreach (var level in pack.GetLevels())
            {
                level.Visual.transform.position = Vector3.one * 9999;
                level.Visual.transform.localScale = Vector3.one;
            }
        }
    }



    public void OnAnimationToGalleryStart(Level level)
    {
        level.Visual.PictureFrame.ShowLevelNumber(true);

        if (isFirstRun)
        {
            HideLevels();
        }
        else
        {
            // Outside the first run, the grid stays visible for 0.4 seconds of the transition
            // before being hidden.
            hideLevelsCor = StartCoroutine(HideLevelsWithDelay(0.4f));
        }
    }

    IEnumerator HideLevelsWithDelay(float delay)
    {
        yield return WaitForUnscaledSeconds(delay);
        HideLevels();
    }

    void GoToGallery(Level level)
    {
        bool animation = !isFirstRun;
        levelTransition.GoToGallery(level, animation);
    }

    /// <summary>
    /// Removes each pack's levels and destroys its container; the null then marks that packs must
    /// be rebuilt.
    /// </summary>
    private void RestartAllPacks()
    {
        if (bundlePacks != null)
        {
            foreach (LevelsPack pack in bundlePacks)
            {
                pack.Remove();
                Destroy(pack.PackContainer);
            }

            bundlePacks = null;
        }
    }

    /// <summary>
    /// Called by the scroll for a pack coming into view. The pack is spawned at y 0, blinks only if
    /// it is the highest unlocked pack, and keeps input off until AfterScrollingTo enables it.
    /// </summary>
    public void Activate(LevelsPack t, Vector3 position)
    {
        gridSpawner.Spawn(t, position.ChangeY(0));
        if (bundlePacks.GetPacks().IndexOf(t) == HighestUnlockedPackIndex) StartLoopAnimationInActiveLevel(0);
        DisableInputInPack(t);
    }

    public LevelsPack GetObject(int index)
    {
        return bundlePacks.GetPack(index);
    }

    public void OnStartAutoscrollingTo(LevelsPack currentObject)
    {
    }

    /// <summary>
    /// Keeps the page dots following the pack currently under the scroll while dragging.
    /// </summary>
    public void OnScrollingAbove(LevelsPack temp)
    {
        levelSelectorPageDots.Refresh(bundlePacks.GetPacks().IndexOf(temp), HighestUnlockedPackIndex);
    }
}
