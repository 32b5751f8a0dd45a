/*
 * Adds TV remote focus and back-button handling to the in-app purchase result popup's states.
 * Showing success or error focuses that state's button and registers the matching hide method as
 * the back action. Loading removes focus and disables the back button, so back presses do nothing
 * until a result is shown. Each hide method closes the popup, unregisters its own back handler and
 * moves focus to restoreButton.
 */
using MenuNavigation;
using UnityEngine;

public class OnIapBoughtPopupOptions_TV : GUI_OnInappBoughtPopup
{
    [Header("TV")]
    [SerializeField] private ClickableElement successButton;
    [SerializeField] private ClickableElement failedButton;
    [SerializeField] private ClickableElement restoreButton;

    public override void ShowSuccess(string messageText, string boughtItemName)
    {
        base.ShowSuccess(messageText, boughtItemName);

        NavigationController.Instance.Activate(successButton);
        BackButtonSupport_TV.Instance.Enable();
        BackButtonSupport_TV.Instance.Add(HideSuccess);
    }

    public override void ShowError(string textToShow = null)
    {
        base.ShowError(textToShow);

        NavigationController.Instance.ActivateOnlyElement(failedButton);
        BackButtonSupport_TV.Instance.Enable();
        BackButtonSupport_TV.Instance.Add(HideFailed);
    }

    public override void ShowLoading()
    {
        base.ShowLoading();

        NavigationController.Instance.DeactivateCurrent();
        BackButtonSupport_TV.Instance.Disable();
    }

    public void HideSuccess()
    {
        // Hide runs before the handler is removed, and focus moves to restoreButton last.
        Hide();

        BackButtonSupport_TV.Instance.Remove(HideSuccess);
        
        NavigationController.Instance.Activate(restoreButton);
    }

    public void HideFailed()
    {
        Hide();

        BackButtonSupport_TV.Instance.Remove(HideFailed);

        NavigationController.Instance.Activate(restoreButton);
    }
}
