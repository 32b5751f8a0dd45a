using System;
using EngineStandIn;

/// <summary>
/// Every test starts from a fresh engine world, empty PlayerPrefs in a new folder and reset stand-ins.
/// </summary>
public abstract class GameTest : IDisposable
{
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
    }
}
