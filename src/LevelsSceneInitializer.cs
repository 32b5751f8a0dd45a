/// <summary>
/// On Start, raises the static OnEnter hook with itself, its game director and its bundles manager.
/// The listener then calls Init, which sets up both with the same director before calling the
/// completion callback.
/// </summary>
public class LevelsSceneInitializer : UnityEngine.MonoBehaviour {
    [UnityEngine.SerializeField]
    private GameDirector manager;
    [UnityEngine.SerializeField]
    private BundlesSceneManager bundlesManager;

    private void Start() {
        OnEnter(this, manager, bundlesManager);
    }

    public void Init(ILevelsSceneDirector director, System.Action onFullySceneInitialized) {
        manager.Init(director);
        bundlesManager.Init(director);

        onFullySceneInitialized();
    }
    
    public static System.Action<LevelsSceneInitializer, GameDirector, BundlesSceneManager> OnEnter = (a, b, c) => { };
}
