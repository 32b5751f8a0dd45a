/// <summary>
/// Forwards the start-scene director from Init to the scene manager.
/// </summary>
public class StartSceneInitializer : GenericSceneInitializer<StartSceneInitializer, IStartSceneDirector, StartSceneManager> {
    public void Init(IStartSceneDirector director) {
        manager.Init(director);
    }
}
