/*
 * Opens and closes the in-app store screen. Init sets a static open flag and on TV registers the
 * close handler for the back key. It then builds the store, sets up and disables the scroll, shows
 * each rewarded-video offer only when it is active, and plays the popup sound. Closing clears the
 * flag at once but calls the director a frame later.
 */
using UnityEngine;

public class InappStoreSceneManager : MonoBehaviour {
    /// <summary>
    /// Static, so other code can check it; true from Init until the close button is clicked.
    /// </summary>
    public static bool IsOpen = false;

    [SerializeField] private InappStoreSceneBuilder storeBuilder;
    [SerializeField] private IAPStoreScrollController scrollController;
    [SerializeField] private GameObject rewardedVideoHints;
    [SerializeField] private GameObject rewardedVideoFuel;
    
    [Header("TV")]
    [SerializeField] private IapStoreNavigationController_TV tvController;

    private IInappStoreSceneDirector director;

    public void Init(IInappStoreSceneDirector director, bool showVideoHints, IAPStorePageType page) {
        this.director = director;
        IsOpen = true;
        if (PlatformRecognition.IsTV) {
            Singleton<BackButtonSupport_TV>.Instance.Add(OnCloseInappStoreSceneButtonClicked);
            tvController.RefreshSelection();
        }
        storeBuilder.Init(showVideoHints);

        page = IAPStorePageType.Hints;
        scrollController.Init(page);
        scrollController.Disable();
        rewardedVideoHints.SetActive(MonetizationExperiments.VideoHintsActive());
        rewardedVideoFuel.SetActive(Singleton<FuelManager>.Instance.VideoFuelActive());

        Singleton<SoundManager>.Instance.PlayPopupShow();
        
        Singleton<CAHelper>.Instance.TryReportOneTimeEvent(SelbeDor.Onboarding.FirstTimes.StoreVisited.LogEvent, "Onboarding.FirstTimes.StoreVisited");
    }
    
    public void OnCloseInappStoreSceneButtonClicked() {
        IsOpen = false;
        scrollController.Disable();
        Singleton<SoundManager>.Instance.PlayPopupHide();
        StartCoroutine(CloseInappStoreSceneAfterOneFrame());
    }

    private System.Collections.IEnumerator CloseInappStoreSceneAfterOneFrame() {
        // Waits one frame, so the director closes the scene on the next frame rather than inside
        // the click handler.
        yield return null;
        director.CloseInappStoreScene();
        StartSceneNavigationController.OnIAPStoreClosed();

        if (PlatformRecognition.IsTV) {
            Singleton<BackButtonSupport_TV>.Instance.Remove(OnCloseInappStoreSceneButtonClicked);
        }
    }
}
