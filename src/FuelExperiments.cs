/*
 * Decides once per install whether the fuel experiment applies and which fuel-settings variant to
 * use, then exposes those settings through static properties that read the singleton's current
 * Variant. LoadVariant either replays the choice saved through PrefsDataFacade or, on first run,
 * draws activation and a weighted variant from GTM parameters and saves the result, so later loads
 * never redraw. Awakened and RefreshVariant both call it and swap in the returned Variant only
 * when it is non-null, which keeps the previous one after a settings parse failure. IsOn is
 * written only by LoadVariant.
 */
using SimpleJSON;
using System;
using UnityEngine;

public class FuelExperiments : Singleton<FuelExperiments>
{
	private static string STORED_VARIANT_JSON = "FUEL_MONETIZATION_SETTINGS";

	private static string STORED_VARIANT_ID = "FUEL_MONETIZATION_SETTINGS_VARIANT";

	[SerializeField]
	private FuelExperiments.Variant variant;

	[SerializeField]
	private bool loadDataFromGTM = true;

	/// <summary>
	/// Set by LoadVariant: true when a variant JSON was found, even if its fields then failed to
	/// parse, and false otherwise.
	/// </summary>
	public static bool IsOn
	{
		get;
		private set;
	}

	public static string VariantId
	{
		get
		{
			return Singleton<FuelExperiments>.Instance.variant.variantId;
		}
	}

	public static bool InterstitialsOn
	{
		get
		{
			// With the experiment off, interstitials are always allowed; with it on, the variant's
			// flag decides.
			return (!FuelExperiments.IsOn) ? true : (FuelExperiments.IsOn && Singleton<FuelExperiments>.Instance.variant.interstitialsOn);
		}
	}

	public static int SecondsToRechargeOneFuel
	{
		get
		{
			return Singleton<FuelExperiments>.Instance.variant.secondsToRechargeOneFuel;
		}
	}

	public static int MaxValueIncreaseInapp
	{
		get
		{
			return Singleton<FuelExperiments>.Instance.variant.maxValueIncreaseInapp;
		}
	}

	public static int VideoFuelAmount
	{
		get
		{
			return Singleton<FuelExperiments>.Instance.variant.videoFuelAmount;
		}
	}

	public static int BundleCompletedFuelAmount
	{
		get
		{
			return Singleton<FuelExperiments>.Instance.variant.bundleCompletedFuelAmount;
		}
	}

	public static int FuelPack1Fuel
	{
		get
		{
			return Singleton<FuelExperiments>.Instance.variant.fuelPack1Fuel;
		}
	}

	public static int FuelPack2Fuel
	{
		get
		{
			return Singleton<FuelExperiments>.Instance.variant.fuelPack2Fuel;
		}
	}

	public static int FuelPack3Fuel
	{
		get
		{
			return Singleton<FuelExperiments>.Instance.variant.fuelPack3Fuel;
		}
	}

	public static int FuelPack4Fuel
	{
		get
		{
			return Singleton<FuelExperiments>.Instance.variant.fuelPack4Fuel;
		}
	}

	[Obsolete("Dont use in logic, use FuelManager.GetMaxFuel()")]
	public static int MaxValue
	{
		get
		{
			return Singleton<FuelExperiments>.Instance.variant.maxValue;
		}
	}

	/// <summary>
	/// The reward scales with the bundle's difficulty: with bundleCompletedFuelAmount 5 and
	/// Difficulty 3 the player gets 15. Pack and bundle must be valid indices into the DB.
	/// </summary>
	public static int FuelReward(int pack, int bundle)
	{
		return FuelExperiments.BundleCompletedFuelAmount * DBs.BundlePackInfosDB.BundlePackInfos[pack].BundleInfos[bundle].LevelsInfo.Difficulty;
	}

	/// <summary>
	/// Any product other than the four fuel packs yields 0 fuel.
	/// </summary>
	public static int GetFuelInFuelPackCount(IAPProduct product)
	{
		switch (product)
		{
		case IAPProduct.FuelPack1:
			return FuelExperiments.FuelPack1Fuel;
		case IAPProduct.FuelPack2:
			return FuelExperiments.FuelPack2Fuel;
		case IAPProduct.FuelPack3:
			return FuelExperiments.FuelPack3Fuel;
		case IAPProduct.FuelPack4:
			return FuelExperiments.FuelPack4Fuel;
		default:
			return 0;
		}
	}

	public void RefreshVariant()
	{
		FuelExperiments.Variant variant = this.LoadVariant();
		if (variant != null)
		{
			Singleton<FuelExperiments>.Instance.variant = variant;
		}
	}

	protected override void Awakened()
	{
		// Forced to true, so the serialized value never stops the load on awake.
		this.loadDataFromGTM = true;
		if (this.loadDataFromGTM)
		{
			FuelExperiments.Variant variant = this.LoadVariant();
			if (variant != null)
			{
				Singleton<FuelExperiments>.Instance.variant = variant;
			}
		}
	}

	private FuelExperiments.Variant LoadVariant()
	{
		JSONNode jSONNode = null;
		// A stored record means the choice was already made; only a null record triggers a new
		// draw from GTM.
		FuelExperimentPrefsData fuelExperimentData = PrefsDataFacade.Instance.GetFuelExperimentData();
		string empty = string.Empty;
		if (fuelExperimentData == null)
		{
			bool flag = this.ChooseFuelExperimentActivation();
			if (flag)
			{
				// Read as a JSON array of entries, each with a weight p, a settings object data
				// and a variant id vid.
				string settingsJson = GTMParameters.FuelMonetizationSettings;
				try
				{
					JSONNode jSONNode2 = JSONNode.Parse(settingsJson);
					JSONArray asArray = jSONNode2.AsArray;
					// Weighted pick over entries with percentage "p": subtract each weight until
					// one covers the roll. E.g. weights 30,70 and roll 45: 30 < 45 so roll becomes
					// 15, then 70 > 15 picks the second. If weights sum below the roll, the last
					// entry is used.
					int num = UnityEngine.Random.Range(0, 100);
					foreach (JSONNode jSONNode3 in asArray)
					{
						int asInt = jSONNode3["p"].AsInt;
						jSONNode = jSONNode3["data"];
						empty = jSONNode3["vid"];
						if (asInt > num)
						{
							break;
						}
						num -= asInt;
					}
					bool interstitialsOn = true;
					// If no entry was visited, jSONNode is still null, so ToString throws and the
					// catch records the experiment as off.
					PrefsDataFacade.Instance.SetFuelExperimentData(new FuelExperimentPrefsData(true, empty, jSONNode.ToString(), interstitialsOn));
				}
				catch (Exception ex)
				{
					UnityEngine.Debug.LogWarning(ex.ToString());
					// Saving an off record makes the failure permanent: the next load takes the
					// stored branch and never retries GTM.
					PrefsDataFacade.Instance.SetFuelExperimentData(new FuelExperimentPrefsData(false, "-1", "empty", true));
					return null;
				}
			}
			else
			{
				jSONNode = null;
				PrefsDataFacade.Instance.SetFuelExperimentData(new FuelExperimentPrefsData(false, "-1", "empty", true));
			}
		}
		else
		{
			bool isOn = fuelExperimentData.isOn;
			empty = fuelExperimentData.variantID;
			string jsonData = fuelExperimentData.jsonData;
			if (isOn)
			{
				// The stored JSON is reparsed on every load, so a player keeps the same settings
				// across sessions.
				jSONNode = JSONNode.Parse(jsonData);
			}
			else
			{
				jSONNode = null;
			}
		}
		if (jSONNode != null)
		{
			FuelExperiments.Variant variant = new FuelExperiments.Variant();
			variant.variantId = empty;
			try
			{
				variant.secondsToRechargeOneFuel = jSONNode["strof"].AsInt;
				variant.maxValue = jSONNode["mv"].AsInt;
				variant.maxValueIncreaseInapp = jSONNode["mvii"].AsInt;
				variant.videoFuelAmount = jSONNode["vfa"].AsInt;
				variant.bundleCompletedFuelAmount = jSONNode["bcfa"].AsInt;
				variant.fuelPack1Fuel = jSONNode["fp1"].AsInt;
				variant.fuelPack2Fuel = jSONNode["fp2"].AsInt;
				variant.fuelPack3Fuel = jSONNode["fp3"].AsInt;
				variant.fuelPack4Fuel = jSONNode["fp4"].AsInt;
				// Read back from prefs, which at this point always holds a record, either just
				// written above or found at the start.
				variant.interstitialsOn = PrefsDataFacade.Instance.GetFuelExperimentData().interstitialsOn;
				// Only on the first assignment is the fuel balance reset to the variant's maximum:
				// all current fuel is spent, then maxValue is added. For example, 12 fuel with
				// maxValue 30 leaves 30.
				if (fuelExperimentData == null)
				{
					PrefsDataFacade.Instance.UseFuel(PrefsDataFacade.Instance.GetFuelAmount());
					PrefsDataFacade.Instance.AddFuel(variant.maxValue);
				}
			}
			catch (Exception ex2)
			{
				UnityEngine.Debug.LogError("Couldn't parse monetization settings: " + ex2.ToString());
				// A null return makes callers keep their current Variant, though IsOn below is
				// still set to true.
				variant = null;
			}
			FuelExperiments.IsOn = true;
			return variant;
		}
		FuelExperiments.IsOn = false;
		// With the experiment off, a default Variant is returned, so callers replace the current
		// settings with the field initializers below.
		return new FuelExperiments.Variant();
	}

	/// <summary>
	/// Players who already finished level 0,0,0 are never enrolled. Otherwise the FuelModeEnable
	/// text is split with ';' and '-' into bool/int pairs and a bool is drawn from them by
	/// probability; any exception means off.
	/// </summary>
	private bool ChooseFuelExperimentActivation()
	{
		bool result = false;
		if (PrefsDataFacade.Instance.IsLevelCompleted(0, 0, 0))
		{
			return false;
		}
		try
		{
			string fuelModeEnable = GTMParameters.FuelModeEnable;
			result = CommonExtensions.Split<bool, int>(fuelModeEnable, ';', '-').RandomWithProbability<bool>();
			return result;
		}
		catch (Exception)
		{
			UnityEngine.Debug.LogError("Fuel experiment IsOn variable parsing failed!");
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Fuel settings for one variant; the initializers are the values used when the experiment is
	/// off.
	/// </summary>
	[Serializable]
	public class Variant
	{
		public bool interstitialsOn;

		public string variantId = "-1";

		public int secondsToRechargeOneFuel = 90;

		public int maxValue = 30;

		public int maxValueIncreaseInapp = 30;

		public int videoFuelAmount = 2;

		public int bundleCompletedFuelAmount = 5;

		public int fuelPack1Fuel = 20;

		public int fuelPack2Fuel = 50;

		public int fuelPack3Fuel = 100;

		public int fuelPack4Fuel = 200;

		public void DebugLog()
		{
			UnityEngine.Debug.Log("ME_variantId: " + this.secondsToRechargeOneFuel);
			UnityEngine.Debug.Log("ME_videoHintsAmount: " + this.maxValue);
			UnityEngine.Debug.Log("ME_videoHintsLevelsRequired: " + this.maxValueIncreaseInapp);
			UnityEngine.Debug.Log("ME_interstitialsActive: " + this.videoFuelAmount);
			UnityEngine.Debug.Log("ME_interstitialsFrequencyTime: " + this.bundleCompletedFuelAmount);
			UnityEngine.Debug.Log("ME_hintPack1Hints: " + this.fuelPack1Fuel);
			UnityEngine.Debug.Log("ME_hintPack2Hints: " + this.fuelPack2Fuel);
			UnityEngine.Debug.Log("ME_hintPack3Hints: " + this.fuelPack3Fuel);
			UnityEngine.Debug.Log("ME_hintPack4Hints: " + this.fuelPack4Fuel);
		}
	}
}
