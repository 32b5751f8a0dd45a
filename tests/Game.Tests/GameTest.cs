using System;
using System.Collections.Generic;
using System.Reflection;
using EngineStandIn;

/// <summary>
/// Every test starts from a fresh engine world, empty PlayerPrefs in a new folder, reset stand-ins and
/// the game's static fields (events, flags, caches) as a new process has them.
/// </summary>
public abstract class GameTest : IDisposable
{
    private static Dictionary<FieldInfo, object> s_pristineStatics;

    protected GameTest()
    {
        ResetAll();
    }

    public virtual void Dispose()
    {
        ResetAll();
    }

    private static void ResetAll()
    {
        Host.Reset();
        BillingHost.Reset();
        SavedGamesHost.Reset();
        LocalizationHost.Reset();
        PluginRecords.Reset();
        GoogleTagManagerPlugin.SettingsPath = null;
        if (s_pristineStatics == null)
        {
            s_pristineStatics = new Dictionary<FieldInfo, object>();
            foreach (FieldInfo field in GameStatics())
            {
                s_pristineStatics[field] = field.GetValue(null);
            }
        }
        foreach (KeyValuePair<FieldInfo, object> pristine in s_pristineStatics)
        {
            pristine.Key.SetValue(null, pristine.Value);
        }
    }

    // The Game assembly's types, with the closed generic bases (such as a scene initializer's) they derive from.
    private static IEnumerable<FieldInfo> GameStatics()
    {
        var types = new HashSet<Type>();
        foreach (Type type in typeof(GameDirector).Assembly.GetTypes())
        {
            for (Type t = type; t != null && t.Assembly == typeof(GameDirector).Assembly; t = t.BaseType)
            {
                if (!t.ContainsGenericParameters)
                {
                    types.Add(t);
                }
            }
        }
        foreach (Type type in types)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    yield return field;
                }
            }
        }
    }
}
