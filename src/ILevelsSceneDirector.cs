/// <summary>
/// Scene changes the levels scene can request, including which store page to open.
/// </summary>
public interface ILevelsSceneDirector
{
    void BackToBundlesScene();
    void BackToStartScene();
    void OpenInappStoreScene(IAPStorePageType page);
    void OpenLevelsScene(int bundlePackID, int bundleID, bool skip);
}
