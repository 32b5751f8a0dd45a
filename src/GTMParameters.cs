/*
 * Exposes remote configuration values as static properties. Each property reads a keyed string,
 * int or bool from the GoogleTagManagerPlugin singleton on every access, without caching. The
 * values cover cross-promotion, ad timing, free hints, level overrides and variants, micro
 * analytics, monetization, fuel mode and level skipping. Lists, ranges and settings blocks arrive
 * as raw strings for callers to parse.
 */
using System.Runtime.CompilerServices;
using System;
using UnityEngine;

public class GTMParameters : MonoBehaviour 
{
    public static string CrossPromoLink {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetString("CrossPromoLink", false);
        }
    }

    public static string ExperimentKey {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetString("expKey", false);
        }
    }

    public static int ContainerVersion {
        get {
            // This key contains a space, so it must match the container entry exactly.
            return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("Container Version", false);
        }
    }

    public static int AdTimeAfterGameInstalled {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("AdTimeAfterGameInstalled", false);
        }
    }

    public static int AdTimeBetweenAds {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("AdTimeBetweenAds", false);
        }
    }

    public static int AdTimeAfterGameStarted {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("AdTimeAfterGameStarted", false);
        }
    }

    public static int StartFreeHints {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("StartFreeHints", false);
        }
    }

    public static string OverriddenLevels {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetString("OverriddenLevels", false);
        }
    }

    public static bool EnableCrossPromoAds {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetBool("EnableCrossPromoAds", false);
        }
    }

    public static bool IsMicroAnalyticsEnabled {
        get {
            // The micro analytics keys use an MA_ prefix instead of the property names.
            return Singleton<GoogleTagManagerPlugin>.Instance.GetBool("MA_Enable", false);
        }
    }

    public static int MicroAnalyticsSendTimeSpan {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("MA_SendTimeSpan", false);
        }
    }

    public static int MicroAnalyticsPacksLimit {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("MA_PacksLimit", false);
        }
    }

    public static string MicroAnalyticsURL {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetString("MA_URL", false);
        }
    }

    public static string LevelsVariantsAvailable {
        get {
            // The key read here ends in 2, so it differs from the property name.
            return Singleton<GoogleTagManagerPlugin>.Instance.GetString("LevelsVariantsAvailable2", false);
        }
    }

    public static string ComboLevelsVariantsAvailable {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetString("ComboLevelsVariantsAvailable", false);
        }
    }

    public static string MonetizationSettings {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetString("MonetizationSettings", false);
        }
    }

    public static string FuelMonetizationSettings {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetString("FuelMonetizationSettings", false);
        }
    }

    /// <summary>
    /// Fuel mode is read as a string rather than a bool, so callers must interpret the text.
    /// </summary>
    public static string FuelModeEnable {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetString("FuelModeEnable", false);
        }
    }

    /// <summary>
    /// Skip ranges come back as a single string, while the skip probability is read as an int.
    /// </summary>
    public static string LevelsSkipRanges {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetString("LevelsSkipRanges", false);
        }
    }

    public static int LevelsSkipProbability {
        get {
            return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("LevelsSkipProbability", false);
        }
    }
}
