/// <summary>
/// Exposes its manager and forwards the loading director from Init to it.
/// </summary>
public class LoadingSceneInitializer : GenericSceneInitializer<LoadingSceneInitializer, ILoadingSceneDirector, LoadingSceneManager> {
    public LoadingSceneManager Manager => manager;

    public void Init(ILoadingSceneDirector director) {
        manager.Init(director);
    }
}
