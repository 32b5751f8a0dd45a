using System;
using System.Collections.Generic;
using FriendClassesOnlyForPrefsDataFacade;
using JalvoVio;
using UnityEngine;

/// <summary>
/// The save game: one CommonVariables (hints, fuel, IAPs, experiments, timers) and one
/// BundleStoredData per pack and bundle (solved levels with their solutions), all kept in
/// PlayerPrefs. Every change is written at once; the whole state also goes to the cloud save on
/// pause, on ForceSaveAfterPause and at the first move of each level. Pack and bundle ids are
/// indices into DBs.BundlePackInfosDB.BundlePackInfos, as LevelSelector uses them.
/// </summary>
public class PrefsDataFacade : Singleton<PrefsDataFacade>
{
	const string COMMON_VARIABLES_KEY = "COMMON_VARIABLES";

	public Action<IAPProduct> OnIAPProductBought = product => { };

	CommonVariables commonVariables;

	/// <summary>
	/// Bundles read so far; each is loaded from PlayerPrefs on first use (see GetBundle), because
	/// the pack list depends on ComboLevelsExperiment, which wakes after this.
	/// </summary>
	List<BundleStoredData> bundles = new List<BundleStoredData>();

	protected override void Awakened()
	{
		base.Awakened();

		if (PlayerPrefs.HasKey(COMMON_VARIABLES_KEY))
		{
			byte[] bytes = CommonMethods.StringToBytes(PlayerPrefs.GetString(COMMON_VARIABLES_KEY));
			commonVariables = CommonMethods.DeserializeFromBytes<CommonVariables>(bytes);
		}
		else
		{
			commonVariables = CommonVariables.Create();
			SaveCommonVariables();
		}
	}

	void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			SaveGameStateCloud();
		}
	}

	#region Levels
	/// <summary>
	/// Records the level as solved with its path (copied). A level already solved keeps its first
	/// solution.
	/// </summary>
	public void UnlockLevel(int pack, int bundle, int level, List<Vector2> path)
	{
		if (IsLevelCompleted(pack, bundle, level))
		{
			return;
		}
		GetBundle(pack, bundle).Add(new LevelStoredData(level, new List<Vector2>(path)));
	}

	/// <summary>
	/// A negative level counts as completed, so level 0 is always available.
	/// </summary>
	public bool IsLevelCompleted(int pack, int bundle, int level)
	{
		if (level < 0)
		{
			return true;
		}
		return GetBundle(pack, bundle).levels.Exists(x => x.ID == level);
	}

	public bool IsLevelCompleted(Level level)
	{
		return IsLevelCompleted(level.BundlePack, level.Bundle, level.IndexInbundle);
	}

	/// <summary>
	/// The stored path (a copy), or null for a level not solved.
	/// </summary>
	public List<Vector2> GetLevelSolution(int pack, int bundle, int level)
	{
		LevelStoredData data = GetBundle(pack, bundle).levels.Find(x => x.ID == level);
		if (data == null || data.solution == null)
		{
			return null;
		}
		return new List<Vector2>(data.solution);
	}

	/// <summary>
	/// Index of the highest solved level, -1 when none is solved.
	/// </summary>
	public int GetHighestLevelInBundle(int pack, int bundle)
	{
		int highest = -1;
		foreach (LevelStoredData level in GetBundle(pack, bundle).levels)
		{
			highest = Math.Max(highest, level.ID);
		}
		return highest;
	}

	/// <summary>
	/// The level to play next: the one after the highest solved, or the last level once the
	/// bundle is finished.
	/// </summary>
	public int GetCurrentAvailableLevelInBundle(int pack, int bundle)
	{
		return Math.Min(GetHighestLevelInBundle(pack, bundle) + 1, GetLevelsCount(pack, bundle) - 1);
	}

	/// <summary>
	/// True when every level of the bundle is solved; false for a bundle that does not exist.
	/// </summary>
	public bool IsBundleCompleted(int pack, int bundle)
	{
		int count = GetLevelsCount(pack, bundle);
		if (count == 0)
		{
			return false;
		}
		for (int i = 0; i < count; i++)
		{
			if (!IsLevelCompleted(pack, bundle, i))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// True when every bundle of the pack is completed; false for a pack that does not exist.
	/// </summary>
	public bool IsPackCompleted(int pack)
	{
		List<BundlePackInfo> packs = DBs.BundlePackInfosDB.BundlePackInfos;
		if (pack < 0 || pack >= packs.Count || packs[pack].BundleInfos.Count == 0)
		{
			return false;
		}
		for (int i = 0; i < packs[pack].BundleInfos.Count; i++)
		{
			if (!IsBundleCompleted(pack, i))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Solved levels in all packs and bundles.
	/// </summary>
	public int UnlockedLevelsCount()
	{
		int count = 0;
		foreach (BundleStoredData data in AllBundles())
		{
			count += data.levels.Count;
		}
		return count;
	}

	/// <summary>
	/// Debug: marks every level of every bundle solved, without a solution (the gallery then
	/// draws the level's own path).
	/// </summary>
	public void UnlockDebugLevels()
	{
		List<BundlePackInfo> packs = DBs.BundlePackInfosDB.BundlePackInfos;
		for (int pack = 0; pack < packs.Count; pack++)
		{
			for (int bundle = 0; bundle < packs[pack].BundleInfos.Count; bundle++)
			{
				BundleStoredData data = GetBundle(pack, bundle);
				int count = GetLevelsCount(pack, bundle);
				for (int level = 0; level < count; level++)
				{
					if (!IsLevelCompleted(pack, bundle, level))
					{
						data.levels.Add(new LevelStoredData(level, new List<Vector2>()));
					}
				}
				data.Refresh();
			}
		}
	}
	#endregion

	#region Hints
	public int GetHintsCount()
	{
		return commonVariables.Hints;
	}

	public void AddHints(int count)
	{
		commonVariables.Hints += count;
		SaveCommonVariables();
	}

	public void RemoveHints(int count)
	{
		commonVariables.Hints -= count;
		SaveCommonVariables();
	}

	/// <summary>
	/// Free hints given at the start of every level (HintPerLevel).
	/// </summary>
	public int GetFreeHintsCount()
	{
		return commonVariables.FreeHints;
	}

	public void AddFreeHints(int count)
	{
		commonVariables.FreeHints += count;
		SaveCommonVariables();
	}

	public int GetInterstitialChargesCount()
	{
		return commonVariables.InterstitialCharges;
	}

	/// <summary>
	/// A negative count spends charges.
	/// </summary>
	public void AddInterstitialCharge(int count)
	{
		commonVariables.InterstitialCharges += count;
		SaveCommonVariables();
	}

	public DateTime GetNextDailyFreeHintsTime()
	{
		return ParseDate(commonVariables.NextDailyHintsTime);
	}

	/// <summary>
	/// Also remembers how many levels are solved now, so the next daily gift waits for a new one.
	/// </summary>
	public void SetNextDailyFreeHintsTime(DateTime time)
	{
		commonVariables.NextDailyHintsTime = time.IndependentFormat();
		commonVariables.LevelsCompletedOnDailyHint = UnlockedLevelsCount();
		SaveCommonVariables();
	}

	public int GetLevelsUnlockedDuringLastDailyGift()
	{
		return commonVariables.LevelsCompletedOnDailyHint;
	}

	public DateTime GetNextTVFreeHintsTime()
	{
		return ParseDate(commonVariables.NextTVFreeHintsTime);
	}

	public bool WasOpenedOnTV()
	{
		return commonVariables.WasOpenedOnTV;
	}

	/// <summary>
	/// Also marks the game as opened on TV.
	/// </summary>
	public void SetNextTVFreeHintsTime(DateTime time)
	{
		commonVariables.WasOpenedOnTV = true;
		commonVariables.NextTVFreeHintsTime = time.IndependentFormat();
		SaveCommonVariables();
	}
	#endregion

	#region Fuel
	public int GetFuelAmount()
	{
		return commonVariables.Fuel;
	}

	public void AddFuel(int amount)
	{
		commonVariables.Fuel += amount;
		SaveCommonVariables();
	}

	/// <summary>
	/// Raises FuelManager.OnFuelUsed with the amount, after the fuel is taken.
	/// </summary>
	public void UseFuel(int amount)
	{
		commonVariables.Fuel -= amount;
		SaveCommonVariables();
		FuelManager.OnFuelUsed(amount);
	}

	public DateTime GetLastTimeFuelRecharged()
	{
		return ParseDate(commonVariables.LastTimeFuelRecharged);
	}

	/// <summary>
	/// Kept to the second; FuelManager sets it every frame while fuel is full, so the save is
	/// written only when the stored text changes.
	/// </summary>
	public void SetLastTimeFuelRecharged(DateTime time)
	{
		string text = time.IndependentFormat();
		if (text != commonVariables.LastTimeFuelRecharged)
		{
			commonVariables.LastTimeFuelRecharged = text;
			SaveCommonVariables();
		}
	}
	#endregion

	#region IAPs
	/// <summary>
	/// Records the product (each product once) and raises OnIAPProductBought on every purchase.
	/// </summary>
	public void BuyIAP(IAPProduct product)
	{
		commonVariables.BuyIAP((int)product);
		SaveCommonVariables();
		OnIAPProductBought(product);
	}

	public bool WasIAPBought(IAPProduct product)
	{
		return commonVariables.WasIAPBought((int)product);
	}

	public bool WasAnyIAPBought()
	{
		return commonVariables.BoughtIAPs().Count > 0;
	}

	/// <summary>
	/// 0 or 1: CommonVariables records each product once.
	/// </summary>
	public int GetBoughtInappCount(IAPProduct product)
	{
		return WasIAPBought(product) ? 1 : 0;
	}

	/// <summary>
	/// Any purchase removes the ads (the store marks its products with a no-ads badge while ads
	/// are on).
	/// </summary>
	public bool HasNoAds()
	{
		return WasAnyIAPBought();
	}
	#endregion

	#region Experiments
	public LevelsExperimentValue GetLevelsExperimentVariant()
	{
		return (LevelsExperimentValue)commonVariables.SelectedLevelsVariant;
	}

	public void SetLevelsExperimentVariant(LevelsExperimentValue value)
	{
		commonVariables.SelectedLevelsVariant = (int)value;
		SaveCommonVariables();
	}

	public LevelsComboExperimentValue GetLevelsComboExperimentVariant()
	{
		return (LevelsComboExperimentValue)commonVariables.SelectedLevelsComboVariant;
	}

	public void SetLevelsComboExperimentVariant(LevelsComboExperimentValue value)
	{
		commonVariables.SelectedLevelsComboVariant = (int)value;
		SaveCommonVariables();
	}

	public int GetLevelsAutoVariant()
	{
		return commonVariables.AutoLevelsVariant;
	}

	public void SetLevelsAutoVariant(int value)
	{
		commonVariables.AutoLevelsVariant = value;
		SaveCommonVariables();
	}

	public bool GetHadDifficultyExp()
	{
		return commonVariables.HadDifficultyExp;
	}

	public void SetHadDifficultyExp(bool value)
	{
		commonVariables.HadDifficultyExp = value;
		SaveCommonVariables();
	}

	public bool GetHadLevelsComboVariant()
	{
		return commonVariables.HadLevelsComboVariant;
	}

	public void SetHadLevelsComboVariant(bool value)
	{
		commonVariables.HadLevelsComboVariant = value;
		SaveCommonVariables();
	}

	public FuelExperimentPrefsData GetFuelExperimentData()
	{
		return commonVariables.GetFuelExperimentData();
	}

	public void SetFuelExperimentData(FuelExperimentPrefsData data)
	{
		commonVariables.SetFuelExperimentData(data);
		SaveCommonVariables();
	}
	#endregion

	#region Saving
	/// <summary>
	/// Back to a fresh save: default variables and no solved level.
	/// </summary>
	public void ResetData()
	{
		commonVariables = CommonVariables.Create();
		SaveCommonVariables();

		List<BundlePackInfo> packs = DBs.BundlePackInfosDB.BundlePackInfos;
		for (int pack = 0; pack < packs.Count; pack++)
		{
			for (int bundle = 0; bundle < packs[pack].BundleInfos.Count; bundle++)
			{
				PlayerPrefs.DeleteKey(GetBundleKey(pack, bundle));
			}
		}
		foreach (BundleStoredData data in bundles)
		{
			PlayerPrefs.DeleteKey(GetBundleKey(data.PackID, data.BundleID));
		}
		bundles.Clear();
	}

	/// <summary>
	/// The first move of a level commits its fuel cost (no refund after it), so the state is
	/// pushed to the cloud then.
	/// </summary>
	public void OnPlayerMove()
	{
		SaveGameStateCloud();
	}

	/// <summary>
	/// Does at once what pausing the app does: writes the save and sends it to the cloud.
	/// </summary>
	public void ForceSaveAfterPause()
	{
		SaveCommonVariables();
		SaveGameStateCloud();
	}

	/// <summary>
	/// Hands the whole state (CommonVariables and the solved bundles, as one Base64 text) to the
	/// saved-games component beside RankingCloudAdapter, when there is one and it is signed in.
	/// On a conflict the two saves are combined (see Combine), the newer one as the base.
	/// </summary>
	public void SaveGameStateCloud()
	{
		RankingCloudAdapter adapter = Singleton<RankingCloudAdapter>.Instance;
		if (adapter == null)
		{
			return;
		}
		ISavedGames savedGames = adapter.GetComponent(typeof(ISavedGames)) as ISavedGames;
		if (savedGames == null || !savedGames.p_IsAuthenticated)
		{
			return;
		}

		savedGames.SaveGame(ToCloudState(commonVariables, AllBundles()), (newer, older) =>
		{
			object[] state = FromCloudState(newer);
			List<BundleStoredData> newerBundles = new List<BundleStoredData>((BundleStoredData[])state[1]);
			Combine((CommonVariables)state[0], newerBundles, older);
			newerBundles.ForEach(x => x.RefreshSerialized());
			return ToCloudState((CommonVariables)state[0], newerBundles);
		});
	}

	/// <summary>
	/// The state loaded from the cloud save (as SaveGameStateCloud writes it) is combined into the
	/// local one (see Combine), which is then saved and sent back to the cloud.
	/// </summary>
	public void LoadGameStateCloud(string data)
	{
		// Reads every bundle from PlayerPrefs into bundles first.
		AllBundles();
		Combine(commonVariables, bundles, data);
		SaveCommonVariables();
		bundles.ForEach(x => x.Refresh());
		SaveGameStateCloud();
	}

	/// <summary>
	/// Adds the other side's cloud state to the base side: the solved levels and bought products
	/// of both, the larger hints, free hints and fuel; a level solved on both and every other value stay as the
	/// base side has them. The changed bundles still need a Refresh.
	/// </summary>
	static void Combine(CommonVariables variables, List<BundleStoredData> bundles, string other)
	{
		object[] state = FromCloudState(other);
		CommonVariables otherVariables = (CommonVariables)state[0];
		variables.Hints = Math.Max(variables.Hints, otherVariables.Hints);
		variables.FreeHints = Math.Max(variables.FreeHints, otherVariables.FreeHints);
		variables.Fuel = Math.Max(variables.Fuel, otherVariables.Fuel);
		otherVariables.BoughtIAPs().ForEach(variables.BuyIAP);
		foreach (BundleStoredData otherBundle in (BundleStoredData[])state[1])
		{
			BundleStoredData bundle = bundles.Find(x => x.PackID == otherBundle.PackID && x.BundleID == otherBundle.BundleID);
			if (bundle == null)
			{
				bundles.Add(otherBundle);
				continue;
			}
			bundle.levels.AddRange(otherBundle.levels.FindAll(x => !bundle.levels.Exists(y => y.ID == x.ID)));
		}
	}

	/// <summary>
	/// Bundles with no solved level are left out.
	/// </summary>
	static string ToCloudState(CommonVariables variables, List<BundleStoredData> allBundles)
	{
		object[] state = new object[] { variables, allBundles.FindAll(x => x.levels.Count > 0).ToArray() };
		return CommonMethods.BytesToString(CommonMethods.SerializeToBytes(state));
	}

	static object[] FromCloudState(string data)
	{
		return CommonMethods.DeserializeFromBytes<object[]>(CommonMethods.StringToBytes(data));
	}

	void SaveCommonVariables()
	{
		PlayerPrefs.SetString(COMMON_VARIABLES_KEY, CommonMethods.BytesToString(CommonMethods.SerializeToBytes(commonVariables)));
	}
	#endregion

	#region Private
	/// <summary>
	/// The bundle's stored data, read from PlayerPrefs the first time it is asked for.
	/// </summary>
	BundleStoredData GetBundle(int pack, int bundle)
	{
		BundleStoredData data = bundles.Find(x => x.PackID == pack && x.BundleID == bundle);
		if (data == null)
		{
			data = new BundleStoredData(bundle, pack, new List<LevelStoredData>());
			data.LoadFromPrefs();
			bundles.Add(data);
		}
		return data;
	}

	/// <summary>
	/// Every bundle of every pack, so the cloud save also holds bundles not read yet.
	/// </summary>
	List<BundleStoredData> AllBundles()
	{
		List<BundleStoredData> result = new List<BundleStoredData>();
		List<BundlePackInfo> packs = DBs.BundlePackInfosDB.BundlePackInfos;
		for (int pack = 0; pack < packs.Count; pack++)
		{
			for (int bundle = 0; bundle < packs[pack].BundleInfos.Count; bundle++)
			{
				result.Add(GetBundle(pack, bundle));
			}
		}
		return result;
	}

	/// <summary>
	/// The key BundleStoredData keeps its levels under.
	/// </summary>
	static string GetBundleKey(int pack, int bundle)
	{
		return string.Format("{0}_{1}_BUNDLE", pack, bundle);
	}

	/// <summary>
	/// 0 for a pack or bundle that does not exist.
	/// </summary>
	static int GetLevelsCount(int pack, int bundle)
	{
		List<BundlePackInfo> packs = DBs.BundlePackInfosDB.BundlePackInfos;
		if (pack < 0 || pack >= packs.Count)
		{
			return 0;
		}
		List<BundleInfo> bundleInfos = packs[pack].BundleInfos;
		if (bundle < 0 || bundle >= bundleInfos.Count)
		{
			return 0;
		}
		return bundleInfos[bundle].LevelsInfo.Levels.Count;
	}

	static DateTime ParseDate(string text)
	{
		return DateTime.Parse(text, CommonGetters.IndependentCultureInfo);
	}
	#endregion
}
