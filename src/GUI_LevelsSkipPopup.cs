/*
 * Confirmation popup that remembers a bundle id. OK hides it and triggers a click on that bundle's
 * item in pack 0, passing true; cancel only hides. It starts hidden.
 */
using UnityEngine;

public class GUI_LevelsSkipPopup : MonoBehaviour {
    
    [SerializeField]
    GameObject holder;

	[SerializeField]
	BundleVisualItemsManager bundleVisualItemsManager;

    /// <summary>
    /// Used as the target if OK is pressed before ShowPoup sets an id.
    /// </summary>
    int bundleIdToOpen = 1;

    void Awake() {
        HidePopup();
    }

    public void ShowPoup(int bundleID) {
        bundleIdToOpen = bundleID;
        holder.SetActive(true);
    }

    public void HidePopup() {
        holder.SetActive(false);
    }

    public void OnOkButtonClicked() {
        HidePopup();
		bundleVisualItemsManager.GetBundlePackVisualItem(0).GetBundleVisualItem(bundleIdToOpen).OnButtonClick(true);		
    }

    public void OnCancelButtonClicked() {
        HidePopup();
    }
}
