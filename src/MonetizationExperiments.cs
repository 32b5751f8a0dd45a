/*
 * Holds one set of monetization settings (a Variant) on the singleton and exposes each value
 * through static properties that read Instance.variant, so the singleton must exist before any of
 * them is used. When the singleton awakens, the serialized default variant is replaced by one
 * loaded in LoadVariant. LoadVariant reuses a variant stored in PlayerPrefs if there is one.
 * Otherwise it draws one at random from the weighted JSON array in
 * GTMParameters.MonetizationSettings and stores it, so a player keeps the same variant across
 * launches. The interstitial, banner and video hint gates go through
 * FeatureActiveWithRequiredLevels, which writes a PlayerPrefs flag the first time a gate opens;
 * after that the gate stays open for good.
 */
using System;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class MonetizationExperiments : Singleton<MonetizationExperiments>
{
	/// <summary>
	/// Serializable so the defaults can be edited in the Inspector; when LoadVariant succeeds, it
	/// assigns every field of a new instance from the JSON, so these initializers only hold for the
	/// serialized default.
	/// </summary>
	[Serializable]
	public class Variant
	{
		public string variantId;

		public int videoHintsLevelsRequired;

		public int interstitialsAndBannersLevelsRequired;

		public int videoHintsAmount = 1;

		public bool interstitialsActive = true;

		public bool bannersActive = true;

		/// <summary>
		/// A value of -1 equals InterstitialsFrequencyTime_DONT_OVERRIDE, which makes
		/// InterstitialsFrequencyTime fall back to GTMParameters.AdTimeBetweenAds.
		/// </summary>
		public int interstitialsFrequencyTime = -1;

		public int interstitialsChargesRequired = 5;

		public int dailyHintsAmount = 1;

		public int hintsOnStart = 5;

		public int bundleCompletedAmount = 1;

		public int hintPack1Hints = 5;

		public int hintPack2Hints = 20;

		public int hintPack3Hints = 40;

		public int hintPack4Hints = 80;

		/// <summary>
		/// Writes every setting to the console on its own line, each prefixed with "ME_".
		/// </summary>
		public void DebugLog()
		{
			Debug.Log("ME_variantId: " + variantId);
			Debug.Log("ME_videoHintsAmount: " + videoHintsAmount);
			Debug.Log("ME_videoHintsLevelsRequired: " + videoHintsLevelsRequired);
			Debug.Log("ME_interstitialsActive: " + interstitialsActive);
			Debug.Log("ME_bannersActive: " + bannersActive);
			Debug.Log("ME_interstitialsAndBannersLevelsRequired: " + interstitialsAndBannersLevelsRequired);
			Debug.Log("ME_interstitialsFrequencyTime: " + interstitialsFrequencyTime);
			Debug.Log("ME_interstitialsChargesRequired: " + interstitialsChargesRequired);
			Debug.Log("ME_dailyHintsAmount: " + dailyHintsAmount);
			Debug.Log("ME_hintsOnStart: " + hintsOnStart);
			Debug.Log("ME_bundleCompletedAmount: " + bundleCompletedAmount);
			Debug.Log("ME_hintPack1Hints: " + hintPack1Hints);
			Debug.Log("ME_hintPack2Hints: " + hintPack2Hints);
			Debug.Log("ME_hintPack3Hints: " + hintPack3Hints);
			Debug.Log("ME_hintPack4Hints: " + hintPack4Hints);
		}
	}

	[SerializeField]
	private Variant variant;

	/// <summary>
	/// Awakened sets this to true before reading it.
	/// </summary>
	[SerializeField]
	private bool loadDataFromGTM = true;

	/// <summary>
	/// Sentinel for interstitialsFrequencyTime meaning "use the GTM ad interval instead".
	/// </summary>
	private static int InterstitialsFrequencyTime_DONT_OVERRIDE = -1;

	/// <summary>
	/// PlayerPrefs key holding the chosen variant's data node as JSON; once present, LoadVariant
	/// parses it instead of drawing again.
	/// </summary>
	private static string STORED_VARIANT_JSON = "MONETIZATION_SETTINGS";

	/// <summary>
	/// PlayerPrefs key holding the id of the stored variant; it is read alongside the stored JSON.
	/// </summary>
	private static string STORED_VARIANT_ID = "MONETIZATION_SETTINGS_VARIANT";

	public static string VariantId
	{
		get
		{
			return Singleton<MonetizationExperiments>.Instance.variant.variantId;
		}
	}

	public static int VideoHintsAmount
	{
		get
		{
			return Singleton<MonetizationExperiments>.Instance.variant.videoHintsAmount;
		}
	}

	private static int VideoHintsLevelsRequired
	{
		get
		{
			return Singleton<MonetizationExperiments>.Instance.variant.videoHintsLevelsRequired;
		}
	}

	/// <summary>
	/// Interstitials and banners share one level threshold but use separate "_Ever" keys, so each
	/// gate opens and stays open on its own.
	/// </summary>
	public static bool InterstitialsActive
	{
		get
		{
			bool interstitialsActive = Singleton<MonetizationExperiments>.Instance.variant.interstitialsActive;
			int levelsRequired = Singleton<MonetizationExperiments>.Instance.variant.interstitialsAndBannersLevelsRequired;
			string prefsKey = "InterstitialsActive_Ever";
			return MonetizationExperiments.FeatureActiveWithRequiredLevels(interstitialsActive, levelsRequired, prefsKey);
		}
	}

	public static bool BannersActive
	{
		get
		{
			bool bannersActive = Singleton<MonetizationExperiments>.Instance.variant.bannersActive;
			int levelsRequired = Singleton<MonetizationExperiments>.Instance.variant.interstitialsAndBannersLevelsRequired;
			string prefsKey = "BannersActive_Ever";
			return MonetizationExperiments.FeatureActiveWithRequiredLevels(bannersActive, levelsRequired, prefsKey);
		}
	}

	public static int InterstitialsAndBannersLevelsRequired
	{
		get
		{
			return Singleton<MonetizationExperiments>.Instance.variant.interstitialsAndBannersLevelsRequired;
		}
	}

	/// <summary>
	/// For example, a variant value of 30 is returned as 30, while -1 returns
	/// GTMParameters.AdTimeBetweenAds.
	/// </summary>
	public static int InterstitialsFrequencyTime
	{
		get
		{
			if (Singleton<MonetizationExperiments>.Instance.variant.interstitialsFrequencyTime != MonetizationExperiments.InterstitialsFrequencyTime_DONT_OVERRIDE)
			{
				return Singleton<MonetizationExperiments>.Instance.variant.interstitialsFrequencyTime;
			}
			return GTMParameters.AdTimeBetweenAds;
		}
	}

	public static int DailyHintsAmount
	{
		get
		{
			return Singleton<MonetizationExperiments>.Instance.variant.dailyHintsAmount;
		}
	}

	public static int HintsOnStart
	{
		get
		{
			return Singleton<MonetizationExperiments>.Instance.variant.hintsOnStart;
		}
	}

	public static int InterstitialsChargesRequired
	{
		get
		{
			return Singleton<MonetizationExperiments>.Instance.variant.interstitialsChargesRequired;
		}
	}

	public static int BundleCompletedAmount
	{
		get
		{
			return Singleton<MonetizationExperiments>.Instance.variant.bundleCompletedAmount;
		}
	}

	public static int HintPack1Hints
	{
		get
		{
			return Singleton<MonetizationExperiments>.Instance.variant.hintPack1Hints;
		}
	}

	public static int HintPack2Hints
	{
		get
		{
			return Singleton<MonetizationExperiments>.Instance.variant.hintPack2Hints;
		}
	}

	public static int HintPack3Hints
	{
		get
		{
			return Singleton<MonetizationExperiments>.Instance.variant.hintPack3Hints;
		}
	}

	public static int HintPack4Hints
	{
		get
		{
			return Singleton<MonetizationExperiments>.Instance.variant.hintPack4Hints;
		}
	}

	/// <summary>
	/// Video hints count as switched on when the variant grants at least one hint per video; the
	/// level and purchase gate then applies as for ads.
	/// </summary>
	public static bool VideoHintsActive()
	{
		bool featureActive = MonetizationExperiments.VideoHintsAmount > 0;
		int levelsRequired = MonetizationExperiments.VideoHintsLevelsRequired;
		string prefsKey = "VideoHintsActive_Ever";
		return MonetizationExperiments.FeatureActiveWithRequiredLevels(featureActive, levelsRequired, prefsKey);
	}

	/// <summary>
	/// Products other than the four hint packs give 0 hints.
	/// </summary>
	public static int GetHintsInHintPackCount(IAPProduct product)
	{
		switch (product)
		{
		case IAPProduct.HintPack1:
			return MonetizationExperiments.HintPack1Hints;
		case IAPProduct.HintPack2:
			return MonetizationExperiments.HintPack2Hints;
		case IAPProduct.HintPack3:
			return MonetizationExperiments.HintPack3Hints;
		case IAPProduct.HintPack4:
			return MonetizationExperiments.HintPack4Hints;
		default:
			return 0;
		}
	}

	/// <summary>
	/// The result is true if the key was stored earlier, or if the feature is on, enough levels are
	/// unlocked and no IAP was bought. For example, with featureActive true, levelRequired 10, 12
	/// unlocked levels and no purchase, the result is true and the key is written. From then on the
	/// result is true even if a purchase is made or the variant turns the feature off. A purchase
	/// made before the gate first opens keeps it closed.
	/// </summary>
	private static bool FeatureActiveWithRequiredLevels(bool featureActive, int levelRequired, string prefsKey)
	{
		bool flag = PlayerPrefs.HasKey(prefsKey);
		int num = Singleton<PrefsDataFacade>.Instance.UnlockedLevelsCount();
		bool flag2 = flag || (featureActive && num >= levelRequired && !Singleton<PrefsDataFacade>.Instance.WasAnyIAPBought());
		if (flag2 && !flag)
		{
			PlayerPrefs.SetInt(prefsKey, 1);
		}
		return flag2;
	}

	/// <summary>
	/// If LoadVariant returns null, the serialized variant stays in use.
	/// </summary>
	protected override void Awakened()
	{
		loadDataFromGTM = true;
		if (loadDataFromGTM)
		{
			Variant variant = LoadVariant();
			if (variant != null)
			{
				Singleton<MonetizationExperiments>.Instance.variant = variant;
			}
		}
	}

	private Variant LoadVariant()
	{
		JSONNode data = null;
		// This id is only used on the stored-JSON path; the draw below overwrites it from the
		// chosen entry.
		string variantId = PlayerPrefs.GetString(STORED_VARIANT_ID, string.Empty);
		string storedJson = PlayerPrefs.GetString(STORED_VARIANT_JSON, string.Empty);
		// A stored variant takes precedence, so the GTM settings are read and drawn from only
		// while nothing is stored yet.
		if (storedJson.Length > 0)
		{
			data = JSONNode.Parse(storedJson);
		}
		else
		{
			string settings = GTMParameters.MonetizationSettings;
			try
			{
				JSONArray variants = JSONNode.Parse(settings).AsArray;
				// Range with int arguments excludes the maximum, so roll is 0 to 99. Each entry's
				// "p" is subtracted until one exceeds what is left. For example, with p values 30
				// and 70 and a roll of 45: 30 is not above 45, so roll becomes 15; 70 is above 15,
				// so the second entry is picked. Because data and variantId are assigned before
				// the check, the last entry is kept when none exceeds the roll.
				int roll = UnityEngine.Random.Range(0, 100);
				foreach (JSONNode entry in variants)
				{
					int probability = entry["p"].AsInt;
					data = entry["data"];
					variantId = entry["vid"];
					if (probability > roll)
					{
						break;
					}
					roll -= probability;
				}
				// Persisting both the id and the data makes later launches take the stored branch
				// and keep this variant.
				PlayerPrefs.SetString(STORED_VARIANT_ID, variantId);
				PlayerPrefs.SetString(STORED_VARIANT_JSON, data.ToString());
			}
			catch (Exception ex)
			{
				// Returning null leaves the serialized default variant in place for this run.
				Debug.LogWarning(ex.ToString());
				return null;
			}
		}
		if (data != null)
		{
			Variant result = new Variant();
			result.variantId = variantId;
			try
			{
				// Each short JSON key maps to one field, for example "vha" to videoHintsAmount and
				// "hp4" to hintPack4Hints.
				result.videoHintsAmount = data["vha"].AsInt;
				result.videoHintsLevelsRequired = data["vhlr"].AsInt;
				result.interstitialsActive = data["ia"].AsBool;
				result.bannersActive = data["ba"].AsBool;
				result.interstitialsAndBannersLevelsRequired = data["iblr"].AsInt;
				result.interstitialsFrequencyTime = data["ift"].AsInt;
				result.interstitialsChargesRequired = data["icr"].AsInt;
				result.dailyHintsAmount = data["dha"].AsInt;
				result.hintsOnStart = data["hos"].AsInt;
				result.bundleCompletedAmount = data["bca"].AsInt;
				result.hintPack1Hints = data["hp1"].AsInt;
				result.hintPack2Hints = data["hp2"].AsInt;
				result.hintPack3Hints = data["hp3"].AsInt;
				result.hintPack4Hints = data["hp4"].AsInt;
			}
			catch (Exception ex2)
			{
				// Any failure discards the whole variant rather than keeping a partly filled one,
				// so Awakened keeps the default.
				Debug.LogError("Couldn't parse monetization settings: " + ex2.ToString());
				result = null;
			}
			return result;
		}
		return null;
	}
}
