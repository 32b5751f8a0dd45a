/// <summary>
/// The one request the cross-promotion side can make of its director: opening loading.
/// </summary>
public interface ICrossPromotionSceneDirector
{
    void OpenLoadingScene();
}
