/*
 * Helpers that set up remote settings, the global singletons and a small level database for
 * analytics and experiment tests. Remote points the plugin's static SettingsPath at a JSON file
 * under the persistent data folder and writes the settings there. Restart resets the host on that
 * same folder and builds the globals again. Bundle and UseDb assemble packs through private
 * fields, which the reflective Set writes, and UseDb installs them in the static DBs field.
 * RunUntil advances game time while it polls a condition.
 */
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
    /// <summary>
    /// These flags cover every member kind, so Set can reach private instance fields and private
    /// static fields alike.
    /// </summary>
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Remote(string json)
    {
        // The path is set before the write. CreateDirectory does nothing when the folder already
        // exists, and WriteAllText replaces any earlier settings.
        GoogleTagManagerPlugin.SettingsPath = Path.Combine(Application.persistentDataPath, "gtm.json");
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(GoogleTagManagerPlugin.SettingsPath, json);
    }

    // The singletons of the global prefab, inspector variants as a prefab holds them.
    public static void Globals()
    {
        StoreWorld.Progress();
        GameObject go = new GameObject("Globals");
        // The object stays inactive while all components are added, so every component is present
        // before any of them wakes on SetActive(true).
        go.SetActive(false);
        go.AddComponent<LevelsSkipExperimentInitializer>();
        go.AddComponent<GoogleAnalyticsV4>();
        go.AddComponent<SelbeDor.CA>();
        go.AddComponent<CAHelper>();
        // These two types are looked up by full name in the assembly that holds CAHelper.
        go.AddComponent(typeof(CAHelper).Assembly.GetType("SelbeDor.MicroAnalytics.MicroAnalytics"));
        go.AddComponent(typeof(CAHelper).Assembly.GetType("SelbeDor.MicroAnalytics.EventUploader"));
        go.SetActive(true);
    }

    // Same PlayerPrefs and remote config, a new world.
    public static void Restart()
    {
        // The host is reset on the same data folder, and the plugin records are cleared before the
        // new globals are built.
        Host.Reset(Application.persistentDataPath);
        PluginRecords.Reset();
        Globals();
    }

    /// <summary>
    /// Builds one level list per argument. For Bundle(2, 3), the first variant holds levels "0:0"
    /// and "0:1" with difficulty 1, and the second holds "1:0" to "1:2" with difficulty 2.
    /// </summary>
    public static BundleInfo Bundle(params int[] levelsPerVariant)
    {
        List<BundleLevelsInfo> variants = new List<BundleLevelsInfo>();
        foreach (int count in levelsPerVariant)
        {
            BundleLevelsInfo info = ScriptableObject.CreateInstance<BundleLevelsInfo>();
            List<string> levels = new List<string>();
            for (int i = 0; i < count; i++)
            {
                // variants.Count is read before the Add below, so here it is the index of the
                // variant being built.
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
        // GetUninitializedObject makes the pack without running a constructor, so bundleInfos is
        // set and every other field keeps its default value.
        BundlePackInfo pack = With((BundlePackInfo)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(BundlePackInfo)), "bundleInfos", new List<BundleInfo>(bundles));
        BundlePackInfosDB db = ScriptableObject.CreateInstance<BundlePackInfosDB>();
        Set(db, "bundlePackInfos", new List<BundlePackInfo> { pack });
        // Passing a Type makes Set write the static field, so every later read through DBs sees
        // this database.
        Set(typeof(DBs), "bundlePackInfosDB", db);
    }

    // Steps game time until the condition holds (HTTP answers arrive on other threads).
    public static void RunUntil(Func<bool> done, float step = 0.25f)
    {
        // A 20-second wall-clock limit ends the loop even when the condition never holds. The
        // caller gets no signal of that and must assert the condition itself.
        DateTime end = DateTime.UtcNow.AddSeconds(20);
        while (!done() && DateTime.UtcNow < end)
        {
            Host.Step(step);
            // The short sleep lets other threads deliver their answers between steps.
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
        // A Type argument stands for its static fields; any other object is searched from its
        // runtime type. The loop walks up the base classes because DeclaredOnly finds a private
        // field only on the class that declares it.
        Type t = target as Type ?? target.GetType();
        FieldInfo f = null;
        for (; f == null && t != null; t = t.BaseType)
        {
            f = t.GetField(field, All | BindingFlags.DeclaredOnly);
        }
        // Static fields take a null target. The field must exist somewhere in the chain, or f is
        // null here and the call throws.
        f.SetValue(target is Type ? null : target, value);
    }
}
