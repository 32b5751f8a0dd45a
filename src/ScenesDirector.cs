using UnityEngine;
using UnityEngine.UI;
using JalvoVio;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif

public class ScenesDirector : MonoBehaviour, ILoadingSceneDirector, IStartSceneDirector, ILevelsSceneDirector, IInappStoreSceneDirector , ICrossPromotionSceneDirector
{
    #region Fields
    [SerializeField]
    SceneLoader sceneLoader;

    [SerializeField]
    Canvas scenesDirectorCanvas;

    GameDirector gameDirector;

    BundlesSceneManager bundlesManager;

    LoadingSceneManager loadingSceneManager;

    IAPStorePageType pageToOpen;
    #endregion 

    #region MonoBehaviour methods
    void Start()
    {
        RankingCloudAdapter.OnAuthenticationChanged += isLoggedIn =>
        {
            if (isLoggedIn == false)
            {
                PlayerPrefs.SetInt("LoggedOut", 1);
            }
            else
            {
                PlayerPrefs.SetInt("LoggedOut", 0);
            }
        };

        if (PlayerPrefs.GetInt("LoggedOut", 0) == 0)
        {
            Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.Login();
        }
        
        OpenFirstScene();
    }
    #endregion

    #region Private methods
    void OpenFirstScene()
    {
        if (PlatformRecognition.IsTV || DeviceStoredData.IsFirstGameRun || DeviceStoredData.HasNoAds || GTMParameters.EnableCrossPromoAds == false)
        {
            OpenLoadingScene();
        }
        else
        {
            OpenCrossPromotionScene();
        }
    }

    void OpenCrossPromotionScene()
    {
        GenericSceneInitializer<CrossPromotionSceneInitializer, ICrossPromotionSceneDirector, CrossPromotionSceneManager>.OnEnter += OnCrossPromotionSceneOpened;
        sceneLoader.LoadSceneAdditive("CrossPromotionScene");
    }

    void OnCrossPromotionSceneOpened(CrossPromotionSceneInitializer crossPromotionSceneInitializer)
    {
        GenericSceneInitializer<CrossPromotionSceneInitializer, ICrossPromotionSceneDirector, CrossPromotionSceneManager>.OnEnter -= OnCrossPromotionSceneOpened;
        crossPromotionSceneInitializer.Init(this);
    }
    void ICrossPromotionSceneDirector.OpenLoadingScene()
    {
        sceneLoader.UnloadScene("CrossPromotionScene");
        OpenLoadingScene();
    }
    void OpenLoadingScene()
    {
        GenericSceneInitializer<LoadingSceneInitializer, ILoadingSceneDirector, LoadingSceneManager> .OnEnter += OnLoadingSceneOpened;
        sceneLoader.LoadSceneAdditive(SceneNames.LOADING_SCENE);
    }

    void OnLoadingSceneOpened(LoadingSceneInitializer loadingSceneInitializer)
    {
        GenericSceneInitializer<LoadingSceneInitializer, ILoadingSceneDirector, LoadingSceneManager>.OnEnter -= OnLoadingSceneOpened;
        loadingSceneInitializer.Init(this);
        loadingSceneManager = loadingSceneInitializer.Manager;
        LevelsSceneInitializer.OnEnter += OnLevelsSceneOpened;
        sceneLoader.LoadSceneAdditive(SceneNames.LEVELS_SCENE);
        scenesDirectorCanvas.gameObject.SetActive(false);
    }

    void OnLevelsSceneOpened(LevelsSceneInitializer levelsSceneInitializer, GameDirector gameDirector, BundlesSceneManager bundlesManager)
    {
        LevelsSceneInitializer.OnEnter -= OnLevelsSceneOpened;
        levelsSceneInitializer.Init(this, OnFullyLevelsSceneInitialized);
        this.gameDirector = gameDirector;
        this.bundlesManager = bundlesManager;
    }

    void OnFullyLevelsSceneInitialized()
    {
        loadingSceneManager.FadeOut(OnLoadingSceneFadeOut);
    }

    void OnLoadingSceneFadeOut()
    {
        if (DeviceStoredData.IsFirstGameRun && !Singleton<PrefsDataFacade>.Instance.IsLevelCompleted(0,0,0))
        {
            sceneLoader.UnloadScene(SceneNames.LOADING_SCENE);
            SkipToLevelsScene();
            DeviceStoredData.IsFirstGameRun = false;
            return;
        }
        else
        {
            GenericSceneInitializer<StartSceneInitializer, IStartSceneDirector, StartSceneManager>.OnEnter += OnStartSceneOpenedWhenStartingApp;
            sceneLoader.LoadSceneAdditive(SceneNames.START_SCENE);
        }
    }

    private void SkipToLevelsScene()
    {
        Singleton<GlobalFader>.Instance.Fade(null, () =>
        {
            gameDirector.OnOpenLevelsScene(0, 0);
            gameDirector.SkipToGallery();
        }, null);
    }

    void OnStartSceneOpenedWhenStartingApp(StartSceneInitializer startSceneInitializer)
    {
        sceneLoader.UnloadScene(SceneNames.LOADING_SCENE);

        GenericSceneInitializer<StartSceneInitializer, IStartSceneDirector, StartSceneManager>.OnEnter -= OnStartSceneOpenedWhenStartingApp;
        startSceneInitializer.Init(this);
    }

    void IStartSceneDirector.OpenBundlesScene()
    {
        Singleton<GlobalFader>.Instance.Fade(null, () =>
        {
            bundlesManager.OpenBundles();
            sceneLoader.UnloadScene(SceneNames.START_SCENE);
        }, null);
    }

    void IStartSceneDirector.OpenLevelsScene()
    {
        Singleton<GlobalFader>.Instance.Fade(null, () =>
        {
            sceneLoader.UnloadScene(SceneNames.START_SCENE);
            gameDirector.OnOpenLevelsScene(0, 0);
            gameDirector.SkipToGallery();
        }, null);
    }

    void IStartSceneDirector.OpenInappStoreScene()
    {
        GenericSceneInitializer<InappStoreSceneInitializer, IInappStoreSceneDirector, InappStoreSceneManager>.OnEnter += OnInappStoreOpenedFromStartScene;
        sceneLoader.LoadSceneAdditive(SceneNames.INAPP_STORE_SCENE);
    }

    void OnInappStoreOpenedFromStartScene(InappStoreSceneInitializer inappStoreSceneInitializer)
    {
        GenericSceneInitializer<InappStoreSceneInitializer, IInappStoreSceneDirector, InappStoreSceneManager>.OnEnter -= OnInappStoreOpenedFromStartScene;
        inappStoreSceneInitializer.Init(this, false, IAPStorePageType.Fuel);
    }

    void ILevelsSceneDirector.BackToBundlesScene()
    {
        Singleton<GlobalFader>.Instance.Fade(null, () =>
        {
            bundlesManager.OpenBundles();
            gameDirector.OnCloseLevelsScene();
        }, null);
    }
    void ILevelsSceneDirector.OpenInappStoreScene(IAPStorePageType page)
    {
        pageToOpen = page;
        GenericSceneInitializer<InappStoreSceneInitializer, IInappStoreSceneDirector, InappStoreSceneManager>.OnEnter += OnInappStoreOpenedFromLevels;
        sceneLoader.LoadSceneAdditive(SceneNames.INAPP_STORE_SCENE);
    }

    void OnInappStoreOpenedFromLevels(InappStoreSceneInitializer inappStoreSceneInitializer)
    {
        GenericSceneInitializer<InappStoreSceneInitializer, IInappStoreSceneDirector, InappStoreSceneManager>.OnEnter -= OnInappStoreOpenedFromLevels;
        inappStoreSceneInitializer.Init(this, true, pageToOpen);

    }

    void ILevelsSceneDirector.OpenLevelsScene(int bundlePackID, int bundleID, bool skip)
    {
        Singleton<GlobalFader>.Instance.Fade(null, () =>
        {
            bundlesManager.CloseBundles();
            gameDirector.OnOpenLevelsScene(bundlePackID, bundleID);
            if (PlatformRecognition.IsTV || skip)
            {
                gameDirector.SkipToGallery();
            }
        }, null);
    }

    void ILevelsSceneDirector.BackToStartScene()
    {
        GenericSceneInitializer<StartSceneInitializer, IStartSceneDirector, StartSceneManager>.OnEnter += OnStartSceneOpenedFromBundlesScene;

        Singleton<GlobalFader>.Instance.Fade(null, () =>
         {
             sceneLoader.LoadSceneAdditive(SceneNames.START_SCENE);
        }, null);
    }

    void OnStartSceneOpenedFromBundlesScene(StartSceneInitializer startSceneInitializer)
    {
        bundlesManager.CloseBundles();
        GenericSceneInitializer<StartSceneInitializer, IStartSceneDirector, StartSceneManager>.OnEnter -= OnStartSceneOpenedFromBundlesScene;
        startSceneInitializer.Init(this);
    }

    void IInappStoreSceneDirector.CloseInappStoreScene()
    {
        sceneLoader.UnloadScene(SceneNames.INAPP_STORE_SCENE);
        gameDirector.OnIapStoreClosed();
    }
    #endregion
}
