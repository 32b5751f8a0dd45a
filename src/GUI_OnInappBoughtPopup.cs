/*
 * Purchase feedback panel with three mutually exclusive states: loading, success and error.
 * ShowObject leaves at most one of them visible, and the holder is visible only while one is
 * shown. Loading deactivates the optional scroll control and Hide reactivates it; Awake calls
 * Hide. When no text is given, the error text uses a localized default that is refreshed on enable
 * and on each language change.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_OnInappBoughtPopup : MonoBehaviour {
    [SerializeField]
    GameObject holder;

    [SerializeField]
    GameObject successObject;

    [SerializeField]
    GameObject errorObject;

    [SerializeField]
    GameObject loadingObject;

    [SerializeField]
    Text boughtItemText1;

    [SerializeField]
    Text boughtItemText2;

    [SerializeField]
    Text errorText;

    string errorDefaultText;

    ActivationControl scrollActivationControl;

    void Awake() {
        Hide();
    }

    void OnEnable() {
        SetDefaultText();
        I2.Loc.LocalizationManager.OnLocalizeEvent += SetDefaultText;
    }

    void OnDisable() {
        I2.Loc.LocalizationManager.OnLocalizeEvent -= SetDefaultText;
    }

    void SetDefaultText() {
        errorDefaultText = LocHelper.GetString("PURCHASE_FAILED");
    }

    #region API
    public void SetScrollActivationControll(ActivationControl scrollActivationControl) {
        this.scrollActivationControl = scrollActivationControl;
    }

    public virtual void ShowSuccess(string messageText, string boughtItemName) {
        boughtItemText1.text = messageText;
        boughtItemText2.text = boughtItemName;

        ShowObject(successObject);
    }

    public virtual void ShowError(string textToShow = null) {
        // A null argument selects the default text; an empty string is shown as it is.
        errorText.text = (textToShow != null) ? textToShow : errorDefaultText;
        ShowObject(errorObject);
    }

    public virtual void ShowLoading() {
        // Moves the parent to the end of its siblings so the panel draws above them.
        transform.parent.SetAsLastSibling();
        if (scrollActivationControl != null) {
            scrollActivationControl.Deactivate();
        }
        ShowObject(loadingObject);
    }

    public void Hide() {
        if (scrollActivationControl != null) {
            scrollActivationControl.Activate();
        }
        holder.SetActive(false);
        HideAllObjects();
    }

    void HideAllObjects() {
        // Null matches none of the three objects, so all are hidden and the holder is turned off.
        ShowObject(null);
    }

    void ShowObject(GameObject objectToShow) {
        holder.SetActive(objectToShow != null);
        successObject.SetActive(successObject == objectToShow);
        errorObject.SetActive(errorObject == objectToShow);
        loadingObject.SetActive(loadingObject == objectToShow);
    }
    #endregion
}
