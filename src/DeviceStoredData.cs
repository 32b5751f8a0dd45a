using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Per-device values kept in PlayerPrefs (not in the save game). PlayedGameInThisSession and
/// SessionTime belong to the running session and are kept in memory only.
/// </summary>
public static class DeviceStoredData
{
	const string IS_FIRST_GAME_RUN = "IS_FIRST_GAME_RUN";
	const string HAS_EVER_SCROLLED_BUNDLE_PACK = "HAS_EVER_SCROLLED_BUNDLE_PACK";
	const string IOS_HAPTIC = "IOS_HAPTIC";
	const string IS_LEVELS_SKIP_EXP_ENABLE = "IS_LEVELS_SKIP_EXP_ENABLE";
	const string MUSIC = "MUSIC";
	const string SFX_KEY = "SFX";
	const string WAS_AUTO_BALANCED = "WAS_AUTO_BALANCED";
	const string INSTALL_TIME = "INSTALL_TIME";
	const string NOTIFICATION_DATE = "NOTIFICATION_DATE";
	const string LAST_BUNDLE_VERTICAL_NORMALIZED_POSITION = "LAST_BUNDLE_VERTICAL_NORMALIZED_POSITION";
	const string LAST_SELECTED_BUNDLE = "LAST_SELECTED_BUNDLE";
	const string LAST_SELECTED_PACK = "LAST_SELECTED_PACK";
	const string MAX_RETENTION_DAY = "MAX_RETENTION_DAY";
	const string TOTAL_APP_RUN_TIMES = "TOTAL_APP_RUN_TIMES";
	const string TOTAL_GAMEPLAY_TIME = "TOTAL_GAMEPLAY_TIME";
	const string TOTAL_TIME_IN_APP = "TOTAL_TIME_IN_APP";

	#region Flags
	public static bool IsFirstGameRun
	{
		get { return GetBool(IS_FIRST_GAME_RUN, true); }
		set { SetBool(IS_FIRST_GAME_RUN, value); }
	}

	public static bool HasEverScrolledBundlePack
	{
		get { return GetBool(HAS_EVER_SCROLLED_BUNDLE_PACK, false); }
		set { SetBool(HAS_EVER_SCROLLED_BUNDLE_PACK, value); }
	}

	public static bool IOSHaptic
	{
		get { return GetBool(IOS_HAPTIC, true); }
		set { SetBool(IOS_HAPTIC, value); }
	}

	/// <summary>
	/// Its key is the one LevelsSkipExperimentInitializer checks to know the draw was done.
	/// </summary>
	public static bool IsLevelsSkipExpEnable
	{
		get { return GetBool(IS_LEVELS_SKIP_EXP_ENABLE, false); }
		set { SetBool(IS_LEVELS_SKIP_EXP_ENABLE, value); }
	}

	public static bool Music
	{
		get { return GetBool(MUSIC, true); }
		set { SetBool(MUSIC, value); }
	}

	public static bool SFX
	{
		get { return GetBool(SFX_KEY, true); }
		set { SetBool(SFX_KEY, value); }
	}

	public static bool WasAutoBalanced
	{
		get { return GetBool(WAS_AUTO_BALANCED, false); }
		set { SetBool(WAS_AUTO_BALANCED, value); }
	}

	/// <summary>
	/// The same answer as PrefsDataFacade.HasNoAds, which must be awake.
	/// </summary>
	public static bool HasNoAds
	{
		get { return Singleton<PrefsDataFacade>.Instance.HasNoAds(); }
	}

	public static bool PlayedGameInThisSession { get; set; }
	#endregion

	#region Times
	/// <summary>
	/// Only the first value set is kept; later sets are ignored. Before any set it reads as now.
	/// </summary>
	public static DateTime InstallTime
	{
		get { return GetDate(INSTALL_TIME, DateTime.Now); }
		set
		{
			if (!PlayerPrefs.HasKey(INSTALL_TIME))
			{
				SetDate(INSTALL_TIME, value);
			}
		}
	}

	/// <summary>
	/// UTC time of the next scheduled reminder; the Unix epoch (long past) when none was set.
	/// </summary>
	public static DateTime NotificationDate
	{
		get { return GetDate(NOTIFICATION_DATE, CommonGetters.StartDate); }
		set { SetDate(NOTIFICATION_DATE, value); }
	}

	public static TimeSpan TotalGameplayTime
	{
		get { return GetTimeSpan(TOTAL_GAMEPLAY_TIME); }
		set { SetTimeSpan(TOTAL_GAMEPLAY_TIME, value); }
	}

	public static TimeSpan TotalTimeInApp
	{
		get { return GetTimeSpan(TOTAL_TIME_IN_APP); }
		set { SetTimeSpan(TOTAL_TIME_IN_APP, value); }
	}

	/// <summary>
	/// Seconds in the current session.
	/// </summary>
	public static int SessionTime { get; set; }
	#endregion

	#region Numbers
	/// <summary>
	/// Normalized position of the bundle list; 1 (the top) before the first save.
	/// </summary>
	public static float LastBundleVerticalNormalizedPosition
	{
		get { return float.Parse(PlayerPrefs.GetString(LAST_BUNDLE_VERTICAL_NORMALIZED_POSITION, "1"), CultureInfo.InvariantCulture); }
		set { PlayerPrefs.SetString(LAST_BUNDLE_VERTICAL_NORMALIZED_POSITION, value.ToString("R", CultureInfo.InvariantCulture)); }
	}

	/// <summary>
	/// -1 (no bundle focused) before the first save.
	/// </summary>
	public static int LastSelectedBundle
	{
		get { return PlayerPrefs.GetInt(LAST_SELECTED_BUNDLE, -1); }
		set { PlayerPrefs.SetInt(LAST_SELECTED_BUNDLE, value); }
	}

	public static int LastSelectedPack
	{
		get { return PlayerPrefs.GetInt(LAST_SELECTED_PACK, 0); }
		set { PlayerPrefs.SetInt(LAST_SELECTED_PACK, value); }
	}

	public static int MaxRetentionDay
	{
		get { return PlayerPrefs.GetInt(MAX_RETENTION_DAY, 0); }
		set { PlayerPrefs.SetInt(MAX_RETENTION_DAY, value); }
	}

	public static int TotalAppRunTimes
	{
		get { return PlayerPrefs.GetInt(TOTAL_APP_RUN_TIMES, 0); }
		set { PlayerPrefs.SetInt(TOTAL_APP_RUN_TIMES, value); }
	}
	#endregion

	#region Helpers
	static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	static DateTime GetDate(string key, DateTime defaultValue)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return defaultValue;
		}
		return DateTime.Parse(PlayerPrefs.GetString(key), CommonGetters.IndependentCultureInfo);
	}

	static void SetDate(string key, DateTime value)
	{
		PlayerPrefs.SetString(key, value.IndependentFormat());
	}

	/// <summary>
	/// Kept as ticks in a string: a float would lose whole seconds after a few months.
	/// </summary>
	static TimeSpan GetTimeSpan(string key)
	{
		return new TimeSpan(long.Parse(PlayerPrefs.GetString(key, "0")));
	}

	static void SetTimeSpan(string key, TimeSpan value)
	{
		PlayerPrefs.SetString(key, value.Ticks.ToString());
	}
	#endregion
}
