/// <summary>
/// Receives a click with the bundle pack, bundle and skip flag that OpenLevelsScene takes.
/// </summary>
public interface IOpenLevelsButtonClickedListener
{
    void OnOpenLevelsButtonClicked(int bundlePackID, int bundleID, bool skip);
}
