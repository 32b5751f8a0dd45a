/*
 * A store item button holding one IAPProduct, set in the inspector or through SetProduct. On click
 * it starts the purchase through IAPManager, with popup callbacks for loading, success and error.
 * Every branch handles loading and error the same way and differs only in the localized success
 * text. A product with no case logs an error and starts no purchase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class InAppItemController : MonoBehaviour {

    [SerializeField] private IAPProduct product;
	[SerializeField] private GUI_OnInappBoughtPopup popup;

	/// <summary>
	/// The success lambdas read this field when they run, not when the purchase starts.
	/// </summary>
	public void SetProduct(IAPProduct product) {
        this.product = product;
    }

    public void OnBuyInappBButtonClicked() {
        switch (product) {
			case IAPProduct.HintPack1:
			case IAPProduct.HintPack2:
			case IAPProduct.HintPack3:
			case IAPProduct.HintPack4:
				Singleton<IAPManager>.Instance.BuyProduct(product,
					showLoading: () => {
						popup.ShowLoading();
					},
					onSuccess: () => {
						// For a pack that holds 5 hints, the second line is "5 " followed by the
						// localized HINTS string.
						popup.ShowSuccess(LocHelper.GetString("YOU_HAVE_BOUGHT"), MonetizationExperiments.GetHintsInHintPackCount(product) + " " + LocHelper.GetString("HINTS"));
					},
					onFailed: () => {
						popup.ShowError();
					});
				break;
			case IAPProduct.HintPerLevel:
				Singleton<IAPManager>.Instance.BuyProduct(product,
					showLoading: () => {
						popup.ShowLoading();
					},
					onSuccess: () => {
						// Always shows +1, matching the single free hint that InAppGranter adds
						// for this product.
						popup.ShowSuccess(LocHelper.GetString("YOU_HAVE_BOUGHT"), "+1 " + LocHelper.GetString("HINT_PER_LEVEL"));
					},
					onFailed: () => {
						popup.ShowError();
					});
				break;
			case IAPProduct.UnlimitedHints:
				Singleton<IAPManager>.Instance.BuyProduct(product,
					showLoading: () => {
						popup.ShowLoading();
					},
					onSuccess: () => {
						popup.ShowSuccess(LocHelper.GetString("YOU_HAVE_BOUGHT"), LocHelper.GetString("HINTS_UNLIMITED"));
					},
					onFailed: () => {
						popup.ShowError();
					});
				break;
			case IAPProduct.PremiumPack1:
			case IAPProduct.PremiumPack2:
			case IAPProduct.PremiumPack3:
				Singleton<IAPManager>.Instance.BuyProduct(product,
					showLoading: () => {
						popup.ShowLoading();
					},
					onSuccess: () => {
						popup.ShowSuccess(LocHelper.GetString("YOU_HAVE_BOUGHT"), LocHelper.GetString("PREMIUM_PACK"));
					},
					onFailed: () => {
						popup.ShowError();
					});
				break;
			case IAPProduct.FuelPack1:
			case IAPProduct.FuelPack2:
			case IAPProduct.FuelPack3:
			case IAPProduct.FuelPack4:
				Singleton<IAPManager>.Instance.BuyProduct(product,
					showLoading: () => {
						popup.ShowLoading();
					},
					onSuccess: () => {
						popup.ShowSuccess(LocHelper.GetString("YOU_HAVE_BOUGHT"), FuelExperiments.GetFuelInFuelPackCount(product) + " " + LocHelper.GetString("BRUSHES"));
					},
					onFailed: () => {
						popup.ShowError();
					});
				break;
			case IAPProduct.FuelMaxCap:
				Singleton<IAPManager>.Instance.BuyProduct(product,
					showLoading: () => {
						popup.ShowLoading();
					},
					onSuccess: () => {
						// The localized BRUSHES_MAX string is used as a format, with its first
						// placeholder filled by MaxValueIncreaseInapp.
						popup.ShowSuccess(LocHelper.GetString("YOU_HAVE_BOUGHT"), String.Format(LocHelper.GetString("BRUSHES_MAX"), FuelExperiments.MaxValueIncreaseInapp.ToString()));
					},
					onFailed: () => {
						popup.ShowError();
					});
				break;
			case IAPProduct.UnlimitedFuel:
				Singleton<IAPManager>.Instance.BuyProduct(product,
					showLoading: () => {
						popup.ShowLoading();
					},
					onSuccess: () => {
						popup.ShowSuccess(LocHelper.GetString("YOU_HAVE_BOUGHT"), LocHelper.GetString("BRUSHES_UNLIMITED"));
					},
					onFailed: () => {
						popup.ShowError();
					});
				break;
			// Reached by products with no branch above, so no purchase request is sent.
			default:
                Debug.LogError("No case for inapp: " + product);
				break;
        }
	}
}
