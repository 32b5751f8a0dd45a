/*
 * Shows the hint count on enable and each frame, switching to the endless counter once unlimited
 * hints are bought, then resizes the image to fit the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_StoreHintsCounter : MonoBehaviour {
    #region Properties
    [SerializeField]
    GameObject normalCounter;

    [SerializeField]
    GameObject endlessCounter;

    [SerializeField]
    Text counterText;

    [SerializeField]
    GUI_ImageToTextAdjuster adjuster;
    #endregion

    #region Misc
    void OnEnable() {
        Refresh();
    }

    void Update() {
        Refresh();
    }

    void Refresh() {
        counterText.text = PrefsDataFacade.Instance.GetHintsCount().ToString();
        if (PrefsDataFacade.Instance.WasIAPBought(IAPProduct.UnlimitedHints)) {
            endlessCounter.SetActive(true);
            normalCounter.SetActive(false);
        }
        else {
            normalCounter.SetActive(true);
            endlessCounter.SetActive(false);
        }
        // Runs after the text is set so the width is measured from the current digits.
        adjuster.Refresh();
    }
    #endregion
}
