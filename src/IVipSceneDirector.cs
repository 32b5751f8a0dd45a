/// <summary>
/// Lets the VIP scene ask its director to close it.
/// </summary>
public interface IVipSceneDirector
{
    void CloseVipScene();
}
