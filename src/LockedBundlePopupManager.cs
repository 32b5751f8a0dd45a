/// <summary>
/// Shows the popup for a locked bundle when asked.
/// </summary>
public interface LockedBundlePopupManager
{
    void ShowLockedBundlePopup();
}
