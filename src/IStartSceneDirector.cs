/// <summary>
/// Scene requests from the start scene, all without parameters: bundles, levels or store.
/// </summary>
public interface IStartSceneDirector
{
    void OpenBundlesScene();
    void OpenLevelsScene();
    void OpenInappStoreScene();
}
