/*
 * Drives the bundle selection screen: it shows and hides the bundle list, sends a bundle pick or
 * the back button to the levels-scene director, and switches button interactivity. Each entry
 * point first lets pending experiment variants apply. When they do, the visual list is removed and
 * rebuilt, and the rebuild's callback finishes the action that was interrupted. Init must run
 * first, since it stores the director and builds the list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BundlesSceneManager : MonoBehaviour, IOpenLevelsButtonClickedListener {
    public static Action OnBundleSelect = () => { };
    public static Action OnBundlesOpened = () => { };

    [SerializeField] private BundleVisualItemsManager visualItemsManager;
    [SerializeField] private Button backButton;
    [SerializeField] private CanvasGroup bundlesCanvasGroup;
    [SerializeField] private LevelsSkipExperimentLogic tutorialProgressTracker;

    /// <summary>
    /// Set when a bundle pick arrives just as variants apply, so the next OpenBundles rebuilds the
    /// list even if no more variants are pending.
    /// </summary>
    private bool wasComboExperimentReload = false;
    
    private ILevelsSceneDirector director;

    public virtual void Init(ILevelsSceneDirector director) {
        this.director = director;
        PendingExperimentVariants.TryApplyPendingExperimentsVariants();
        visualItemsManager.Init(this, DisableAllButtonsAfterBuilt);
        CloseBundles();
    }

    public virtual void OpenBundles() {
        if (PendingExperimentVariants.TryApplyPendingExperimentsVariants() || wasComboExperimentReload) {
            visualItemsManager.RemoveScroll();
            // OpenBundles is passed as the build callback so the open finishes on the rebuilt
            // list.
            visualItemsManager.Init(this, OpenBundles);
            wasComboExperimentReload = false;
        }
        else {
            bundlesCanvasGroup.SetVisible(true);
            EnableAllButtons();
            visualItemsManager.OnOpenBundlesScene();
            tutorialProgressTracker.OnBundlesOpened();
            OnBundlesOpened();
        }
    }

    public void CloseBundles() {
        if (PendingExperimentVariants.TryApplyPendingExperimentsVariants()) {
            visualItemsManager.RemoveScroll();
            visualItemsManager.Init(this, DisableAllButtonsAfterBuilt);
            // Called again on the rebuilt list; it hides the list only once no variants are
            // pending.
            CloseBundles();
        } else {
            bundlesCanvasGroup.SetVisible(false);
            visualItemsManager.OnCloseBundlesScene();   
        }
    }

    public virtual void OnOpenLevelsButtonClicked(int bundlePackID, int bundleID, bool skip) {
        if (PendingExperimentVariants.TryApplyPendingExperimentsVariants()) {
            // The applied variants may change the pack table, so both IDs are clamped to its last
            // index; e.g. pack 5 with 3 packs becomes 2, and the bundle ID is then clamped within
            // that pack.
            bundlePackID = Mathf.Clamp(bundlePackID, 0, DBs.BundlePackInfosDB.BundlePackInfos.Count - 1);
            bundleID = Mathf.Clamp(bundleID, 0,
                DBs.BundlePackInfosDB.BundlePackInfos[bundlePackID].BundleInfos.Count - 1);
            wasComboExperimentReload = true;
        }
        
        DisableAllButtons();
        director.OpenLevelsScene(bundlePackID, bundleID, skip);
    }

    public virtual void OnBackButtonClicked() {
        DisableAllButtons();
        director.BackToStartScene();
    }

    protected virtual void DisableAllButtons() {
        if (!PlatformRecognition.IsTV) {
            backButton.interactable = false; 
        }
        visualItemsManager.OnExitFromBundlesScene(false);
    }

    protected virtual void DisableAllButtonsAfterBuilt() {
        if (!PlatformRecognition.IsTV) {
            backButton.interactable = false; 
        }
        visualItemsManager.OnExitFromBundlesScene(true);
    }

    protected virtual void EnableAllButtons() {
        if (!PlatformRecognition.IsTV) {
            backButton.interactable = true; 
        }
        visualItemsManager.OnEnterBundleScene();
    }
}
