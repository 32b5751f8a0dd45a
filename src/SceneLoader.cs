/// <summary>
/// Loads scenes one at a time through a coroutine, guarded by a running flag so any load request
/// made while one is in progress is ignored. Each path builds a CorData and runs ChangeLevelCor,
/// which raises OnSceneLoading. A sync load calls OnAudioFadeTime, loads the scene and then runs an
/// optional ISceneCor. An async load runs that coroutine first, holds back activation and waits for
/// ActivateLastAsyncOperation. The delayed overload waits the given unscaled seconds before
/// loading, and a zero delay loads at once. Finishing clears the flag and records the active scene
/// name as the previous one.
/// </summary>
public class SceneLoader : UnityEngine.MonoBehaviour {
    public static System.Action<string> OnSceneWillLoad = (a) => {};
    public static System.Action<string> OnSceneLoading = (a) => {};
    public static System.Action<string> OnSceneLoaded = (a) => {};
    public static System.Action<string> OnAudioFadeTime = (a) => {};
    
    private const float MIN_LOADING_SCENE_DURATION = 3.0f;

    private bool m_changeCorRunning = false;
    private string m_previousSceneName;
    
    
    private bool activateAsyncOperation = false;
    private bool asyncOperationPending = false;
    
    public string p_scenePreviousName {
        get { return m_previousSceneName; }
        private set { m_previousSceneName = value; }
    }

    public string p_sceneName {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
    }

    public bool p_isSceneLoadingNow {
        get { return m_changeCorRunning; }
    }

    private void Awake() {}

    private void OnEnable() {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoadedAction;
    }

    private void OnDisable() {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoadedAction;
    }

    private void OnSceneLoadedAction(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode loadSceneMode) {
        OnSceneLoaded(scene.name);
    }

    public void Quit() {
        if (Singleton<JalvoVio.LocalNotificationAdapter>.Instance != null) {
            Singleton<JalvoVio.LocalNotificationAdapter>.Instance.BeforeQuitSchedule();
        }
        UnityEngine.Application.Quit();
    }

    public void LoadSceneAdditive(string sceneName) {
        if (m_changeCorRunning) { return; }

        m_changeCorRunning = true;

        var corData = new CorData(null, sceneName, false, true);

        StartCoroutine("ChangeLevelCor", corData);
    }
    
    public void LoadSceneAdditiveAsync(string sceneName) {
        if (m_changeCorRunning) { return; }
        asyncOperationPending = true;
        m_changeCorRunning = true;

        var corData = new CorData(null, sceneName, false, true, true);

        StartCoroutine("ChangeLevelCor", corData);
    }

    public void ActivateLastAsyncOperation() {
        activateAsyncOperation = true;
    }

    public bool IsAsyncOperationPending() {
        return asyncOperationPending;
    }
    
    public void LoadScene(string sceneName, bool useLoadingScene, float withUnscaledDelay) {
        if (m_changeCorRunning) { return; }

        if (UnityEngine.Mathf.Approximately(0.0f, withUnscaledDelay)) {
            LoadScene(sceneName, useLoadingScene, null);
        } else {
            m_changeCorRunning = true;
            StartCoroutine(LoadSceneWithDelay(sceneName, withUnscaledDelay, useLoadingScene));
        }
    }
    
    public void LoadScene(string sceneName, bool useLoadingScene = false, ISceneCor corToRun = null) {
        if (m_changeCorRunning) { return; }
        
        OnSceneWillLoad(sceneName);

        m_changeCorRunning = true;

        var corData = new CorData(corToRun, sceneName, useLoadingScene);

        StartCoroutine("ChangeLevelCor", corData);
    }
    
    private System.Collections.IEnumerator LoadSceneWithDelay(string sceneName, float withUnscaledDelay = 0, bool useLoadingScene = false) {
        OnSceneWillLoad(sceneName);

        var t = 0f;
        while (t <= 1f) {
            t += UnityEngine.Time.unscaledDeltaTime / withUnscaledDelay;
            yield return 0;
        }
        
        var corData = new CorData(null, sceneName, useLoadingScene);
        yield return StartCoroutine("ChangeLevelCor", corData);
    }

    private System.Collections.IEnumerator ChangeLevelCor(CorData corData) {
        OnSceneLoading(corData.m_sceneName);

        if (corData.m_async) {
            if (corData.m_corToRun != null) {
                yield return StartCoroutine(corData.m_corToRun.Worker());
            }

            var asyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(
                corData.m_sceneName,
                corData.m_additiveLoad ? UnityEngine.SceneManagement.LoadSceneMode.Additive : UnityEngine.SceneManagement.LoadSceneMode.Single);

            asyncOperation.allowSceneActivation = false;

            while (!activateAsyncOperation) {
                yield return 0;
            }

            asyncOperation.allowSceneActivation = true;
            activateAsyncOperation = false;
            asyncOperationPending = false;
        }
        else {
            OnAudioFadeTime(corData.m_sceneName); 
            UnityEngine.SceneManagement.SceneManager.LoadScene(corData.m_sceneName, corData.m_additiveLoad ? UnityEngine.SceneManagement.LoadSceneMode.Additive : UnityEngine.SceneManagement.LoadSceneMode.Single); 

            if (corData.m_corToRun != null) {
                yield return StartCoroutine(corData.m_corToRun.Worker());
            }
        }

        m_changeCorRunning = false;

        p_scenePreviousName = p_sceneName;
    }

    private System.Collections.IEnumerator LoadLevelWithProgressBar(string levelName, UnityEngine.AsyncOperation asyncOperation) {
        var mat = UnityEngine.GameObject.FindWithTag("ProgressBar").GetComponent<UnityEngine.Renderer>().material;

        var t = 0f;
        var fadingMusicCalled = false;

        while (t <= 1f) {
            t += UnityEngine.Time.deltaTime / MIN_LOADING_SCENE_DURATION;
            
            var progress = UnityEngine.Mathf.Min(t, asyncOperation.progress, 1.0f);
            
            if (t >= 0.7f && !fadingMusicCalled) {
                fadingMusicCalled = true;
                OnAudioFadeTime(levelName);
            }
            
            mat.SetFloat("_MaxX", progress);

            yield return 0;
        }
    }

    public void UnloadScene(string sceneName) {
        UnityEngine.SceneManagement.SceneManager.UnloadScene(sceneName);
    }

    private class CorData {
        public ISceneCor m_corToRun;
        public string    m_sceneName;
        public bool      m_useLoadingScene;
        public bool      m_additiveLoad;
        public bool      m_async;

        public CorData(ISceneCor corToRun, string sceneName, bool useLoadingScene, bool additiveLoad = false, bool async = false) {
            m_corToRun        = corToRun;
            m_sceneName       = sceneName;
            m_useLoadingScene = useLoadingScene;
            m_additiveLoad    = additiveLoad;
            m_async           = async;
        }
    }
}
