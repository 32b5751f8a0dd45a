using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using EngineStandIn;
using UnityEngine;

/// <summary>
/// Analytics and experiments tests: remote-config settings, the global singletons in their Awake order, small DBs.
/// </summary>
static class RemoteConfigWorld
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Remote(string json)
    {
        if (GoogleTagManagerPlugin.SettingsPath == null)
        {
            GoogleTagManagerPlugin.SettingsPath = Path.Combine(Path.GetTempPath(), "gtm-" + Guid.NewGuid().ToString("N") + ".json");
        }
        File.WriteAllText(GoogleTagManagerPlugin.SettingsPath, json);
    }

    // The singletons of the global prefab, inspector variants as a prefab holds them.
    public static GameObject Globals()
    {
        Set(typeof(SelbeDor.CA.AnalyticsBuilder), "experimentKey", null);
        Set(typeof(SelbeDor.CA.AnalyticsBuilder), "containerVersion", null);
        GameObject go = new GameObject("Globals");
        go.SetActive(false);
        go.AddComponent<GoogleTagManagerPlugin>();
        Set(go.AddComponent<MonetizationExperiments>(), "variant", new MonetizationExperiments.Variant());
        go.AddComponent<PrefsDataFacade>();
        Set(go.AddComponent<FuelExperiments>(), "variant", new FuelExperiments.Variant());
        go.AddComponent<LevelsExperiments>();
        go.AddComponent<ComboLevelsExperiment>();
        go.AddComponent<LevelsSkipExperimentInitializer>();
        go.AddComponent<GoogleAnalyticsV4>();
        go.AddComponent<SelbeDor.CA>();
        go.AddComponent<CAHelper>();
        go.AddComponent(typeof(CAHelper).Assembly.GetType("SelbeDor.MicroAnalytics.MicroAnalytics"));
        go.AddComponent(typeof(CAHelper).Assembly.GetType("SelbeDor.MicroAnalytics.EventUploader"));
        go.SetActive(true);
        return go;
    }

    // Same PlayerPrefs and remote config, a new world.
    public static void Restart()
    {
        Host.Reset(Application.persistentDataPath);
        PluginRecords.Reset();
        Globals();
    }

    public static BundleInfo Bundle(params int[] levelsPerVariant)
    {
        List<BundleLevelsInfo> variants = new List<BundleLevelsInfo>();
        foreach (int count in levelsPerVariant)
        {
            BundleLevelsInfo info = ScriptableObject.CreateInstance<BundleLevelsInfo>();
            List<string> levels = new List<string>();
            for (int i = 0; i < count; i++)
            {
                levels.Add(variants.Count + ":" + i);
            }
            info.SetGeneratedLevels(levels);
            Set(info, "difficulty", variants.Count + 1);
            variants.Add(info);
        }
        return With(new BundleInfo(), "levelsInfos", variants);
    }

    // One pack of the given bundles, put where DBs keeps its loaded asset.
    public static void UseDb(params BundleInfo[] bundles)
    {
        BundlePackInfo pack = With((BundlePackInfo)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(BundlePackInfo)), "bundleInfos", new List<BundleInfo>(bundles));
        BundlePackInfosDB db = ScriptableObject.CreateInstance<BundlePackInfosDB>();
        Set(db, "bundlePackInfos", new List<BundlePackInfo> { pack });
        Set(typeof(DBs), "bundlePackInfosDB", db);
    }

    // What outlives the world: the injected DB, the fuel experiment switch, the settings file.
    public static void Forget()
    {
        Set(typeof(DBs), "bundlePackInfosDB", null);
        typeof(FuelExperiments).GetProperty("IsOn").SetValue(null, false);
        if (GoogleTagManagerPlugin.SettingsPath != null)
        {
            File.Delete(GoogleTagManagerPlugin.SettingsPath);
        }
    }

    // Steps game time until the condition holds (HTTP answers arrive on other threads).
    public static void RunUntil(Func<bool> done, float step = 0.25f)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(20);
        while (!done() && DateTime.UtcNow < end)
        {
            Host.Step(step);
            Thread.Sleep(5);
        }
    }

    public static T With<T>(T target, string field, object value)
    {
        Set(target, field, value);
        return target;
    }

    public static void Set(object target, string field, object value)
    {
        Type t = target as Type ?? target.GetType();
        FieldInfo f = null;
        for (; f == null && t != null; t = t.BaseType)
        {
            f = t.GetField(field, All | BindingFlags.DeclaredOnly);
        }
        f.SetValue(target is Type ? null : target, value);
    }
}
