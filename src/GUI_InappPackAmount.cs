/*
 * On enable, fills the product text with the localized hints or brushes format and the pack's
 * count from the experiment settings. Any other reward type leaves the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_InappPackAmount : MonoBehaviour {
    [SerializeField]
    private RewardType rewardType;
    
    [SerializeField]
    IAPProduct inappPackProduct;

    [SerializeField]
    Text productText;
    
    void OnEnable() {
        if (rewardType == RewardType.Hints) {
            productText.text = string.Format(LocHelper.GetString("HINTS_X"), MonetizationExperiments.GetHintsInHintPackCount(inappPackProduct));
        }
        
        if (rewardType == RewardType.Fuel) {
            productText.text = string.Format(LocHelper.GetString("BRUSHES_X"), FuelExperiments.GetFuelInFuelPackCount(inappPackProduct));
        }
    }
}
