/*
 * Once per install, checks through the Android native utility which packages in appPackages are
 * installed, then logs one label per known app found, or None when none are found. Start sets the
 * counter and subscribes to the static result event before issuing the checks. Each result counts
 * the counter down, and at zero the handler unsubscribes. The Other category holds the labels,
 * each of which calls the inherited LogEvent with CategoryName and ActionName.
 */
using SelbeDor;
using UnityEngine;

namespace SelbeDor
{
    public class Other : CA.AnalyticsCategory<Other>
    {
        public class InstalledAppsReporter : CA.AnalyticsAction<InstalledAppsReporter>
        {
            public class FTL2 : CA.AnalyticsLabel<FTL2>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);
                }
            }
            public class GeometryRace : CA.AnalyticsLabel<GeometryRace>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);
                }
            }
            public class JumpBuddies : CA.AnalyticsLabel<JumpBuddies>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);
                }
            }
            public class DriftyChase : CA.AnalyticsLabel<DriftyChase>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);
                }
            }
            public class MascotDunks : CA.AnalyticsLabel<MascotDunks>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);
                }
            }
            public class SheepFrenzy2 : CA.AnalyticsLabel<SheepFrenzy2>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);
                }
            }
            public class None : CA.AnalyticsLabel<None>
            {
                public static void LogEvent()
                {
                    LogEvent(CategoryName, ActionName);
                }
            }
        }
    }
}

public class InstalledAppsReporter : MonoBehaviour
{
    /// <summary>
    /// Filled in the Inspector, and each name must match a Report case once the fixed prefix is
    /// removed.
    /// </summary>
    public string[] appPackages;

    private bool anyAppInstalled = false;

    /// <summary>
    /// The flag is written right after the checks are issued, before any result arrives, so an
    /// interrupted run is not repeated.
    /// </summary>
    private string prefsKey = "INSTALLED_APPS_REPORTER_WAS_RUNNED";
    /// <summary>
    /// This is replaced by appPackages.Length in Start, and the handler is subscribed only after
    /// that.
    /// </summary>
    private int ammountToCheck = 999999;

    void Start()
    {
        if (!PlayerPrefs.HasKey(prefsKey))
        {
            // An empty array issues no checks, so the handler never fires and None is never
            // logged, yet the flag is still set.
            ammountToCheck = appPackages.Length;
            AndroidNativeUtility.OnPackageCheckResult += OnPackageCheckResult;

            foreach (var appPackage in appPackages)
            {
                AndroidNativeUtility.Instance.CheckIsPackageInstalled(appPackage);
            }
            PlayerPrefs.SetInt(prefsKey, 1);
        }
    }

    private void OnPackageCheckResult(AN_PackageCheckResult res)
    {
        if (res.IsSucceeded)
        {
            Report(res.packageName);
        }

        // Every result counts down, found or not. For three packages answering fail, found, fail,
        // the count goes 2, 1, 0 and None is skipped.
        ammountToCheck--;
        anyAppInstalled = anyAppInstalled || res.IsSucceeded;
        if (ammountToCheck == 0)
        {
            AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResult;
        }

        if (ammountToCheck == 0 && !anyAppInstalled)
        {
            Other.InstalledAppsReporter.None.LogEvent();
        }
    }

    private void Report(string packageName)
    {
        // An unmatched name logs an error and reports nothing, but it has still counted as
        // installed for the None check.
        switch (TrimStart(packageName, "com.telrenex."))
        {
            case "geometryrace":
                Other.InstalledAppsReporter.GeometryRace.LogEvent();
                break;
            case "followtheline2":
                Other.InstalledAppsReporter.FTL2.LogEvent();
                break;
            case "jumpbuddies":
                Other.InstalledAppsReporter.JumpBuddies.LogEvent();
                break;
            case "driftychase":
                Other.InstalledAppsReporter.DriftyChase.LogEvent();
                break;
            case "mascotdunks":
                Other.InstalledAppsReporter.MascotDunks.LogEvent();
                break;
            case "sheepfrenzy2":
                Other.InstalledAppsReporter.SheepFrenzy2.LogEvent();
                break;
            default:
                Debug.LogError("InstalledAppsReported - package name not found ! Failed report.");
                break;
        }
    }

    private string TrimStart(string value, string toTrim)
    {
        // Removes the prefix once, only when present, and returns other names unchanged.
        if (value.StartsWith(toTrim))
        {
            int charsToTrim = toTrim.Length;
            return value.Substring(charsToTrim);
        }

        return value;
    }
}
