/*
 * Applies a bought product's reward through PrefsDataFacade, records the product as bought, and
 * logs analytics and a dollar amount unless the grant comes from a restore. All members are
 * static, and the price table is built once by the static constructor.
 */
using System.Collections.Generic;
using UnityEngine;


public class InAppGranter : MonoBehaviour {

	/// <summary>
	/// Whole-dollar price per product, used only for reporting money spent.
	/// </summary>
	static Dictionary<IAPProduct, int> productPrices;

	public static void GrantInapp(IAPProduct product, bool isRestoring) {
		switch (product) {
			case IAPProduct.HintPack1:
			case IAPProduct.HintPack2:
			case IAPProduct.HintPack3:
			case IAPProduct.HintPack4:
				Singleton<PrefsDataFacade>.Instance.AddHints(MonetizationExperiments.GetHintsInHintPackCount(product));
				break;
			case IAPProduct.HintPerLevel:
				Singleton<PrefsDataFacade>.Instance.AddFreeHints(1);
				break;
			case IAPProduct.FuelPack1:
			case IAPProduct.FuelPack2:
			case IAPProduct.FuelPack3:
			case IAPProduct.FuelPack4:
				Singleton<PrefsDataFacade>.Instance.AddFuel(FuelExperiments.GetFuelInFuelPackCount(product));
				break;
		}
		// Every product is recorded as bought. Products with no case above, such as the unlimited
		// and premium ones, get only this record.
		Singleton<PrefsDataFacade>.Instance.BuyIAP(product);

		// Restored purchases skip all logging, so they are not reported as new spending.
		if (!isRestoring) {
			SelbeDor.Transaction.InApp.LogAll(product.ToString(), Singleton<PrefsDataFacade>.Instance.UnlockedLevelsCount());
			// A product missing from the table only produces a debug log line.
			if (productPrices.ContainsKey(product)) {
				Singleton<CAHelper>.Instance.ReportDollarsSpent(productPrices[product]);
				SelbeDor.Monetization.MoneySpent.LogEvent(product.ToString(), productPrices[product]);
			} else {
				Debug.Log("No inapp price defined for: " + product.ToString());
			}
		}
	}

	static InAppGranter() {
		var res = new Dictionary<IAPProduct, int>();
		// Dictionary.Add throws on a duplicate key, so each product may appear only once here.
		res.Add(IAPProduct.HintPack1, 1);
		res.Add(IAPProduct.HintPack2, 3);
		res.Add(IAPProduct.HintPack3, 6);
		res.Add(IAPProduct.HintPack4, 10);
		res.Add(IAPProduct.HintPerLevel, 3);
		res.Add(IAPProduct.UnlimitedHints, 20);
		res.Add(IAPProduct.PremiumPack1, 10);
		res.Add(IAPProduct.PremiumPack2, 10);
		res.Add(IAPProduct.PremiumPack3, 10);
		res.Add(IAPProduct.FuelPack1, 1);
		res.Add(IAPProduct.FuelPack2, 3);
		res.Add(IAPProduct.FuelPack3, 6);
		res.Add(IAPProduct.FuelPack4, 10);
		res.Add(IAPProduct.FuelMaxCap, 13);
		// UnlimitedFuel is listed with 0, so it is reported as zero spent instead of falling into
		// the missing-price branch.
		res.Add(IAPProduct.UnlimitedFuel, 0);
		productPrices = res;
	}
}
