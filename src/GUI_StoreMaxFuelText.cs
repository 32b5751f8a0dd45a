/*
 * On enable, fills the text with the localized max-brushes format and the experiment's maximum
 * fuel increase.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_StoreMaxFuelText : MonoBehaviour {

    [SerializeField]
    Text productText;

    void OnEnable() {
        productText.text = string.Format(LocHelper.GetString("BRUSHES_MAX"), FuelExperiments.MaxValueIncreaseInapp);
    }
}
