/// <summary>
/// The single call the in-app store scene has, which closes it.
/// </summary>
public interface IInappStoreSceneDirector
{
    void CloseInappStoreScene();
}
