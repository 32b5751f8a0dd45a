using System;
using UnityEngine;
using SelbeDor;

/// <summary>
/// Analytics reports that need the game's state: one-time events, retention days, dollars spent
/// and the figures sent once a session.
/// </summary>
public class CAHelper : Singleton<CAHelper>
{
    /// <summary>
    /// Runs logEvent only the first time the key is seen on this device.
    /// </summary>
    public void TryReportOneTimeEvent(Action logEvent, string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return;
        }
        PlayerPrefs.SetInt(key, 1);
        logEvent();
    }

    public void ReportRetention(int day)
    {
        PlayerInfo.Retention.Days.LogEvent(day.ToString());
    }

    /// <summary>
    /// One event per whole dollar, e.g. 3 dollars logs OneDollarSpent three times.
    /// </summary>
    public void ReportDollarsSpent(int dollars)
    {
        for (int i = 0; i < dollars; i++)
        {
            Transaction.DollarsSpent.OneDollarSpent.LogEvent();
        }
    }

    /// <summary>
    /// Called when a new session starts: reports the seconds of the session that ended (then
    /// restarts the count), the levels completed so far and the share of app time spent playing
    /// in percent.
    /// </summary>
    public void ReportOnceASession()
    {
        PlayerInfo.Gameplay.SessionTime.LogAll(DeviceStoredData.SessionTime);
        DeviceStoredData.SessionTime = 0;

        PlayerInfo.LevelsCompleted.LevelsCompletedCount.LogAll(Singleton<PrefsDataFacade>.Instance.UnlockedLevelsCount());

        double totalSeconds = DeviceStoredData.TotalTimeInApp.TotalSeconds;
        if (totalSeconds > 0)
        {
            PlayerInfo.TimeRatio.GameplayTimeToTotalTime.LogEvent((int)(100 * DeviceStoredData.TotalGameplayTime.TotalSeconds / totalSeconds));
        }

        CA.StartSession();
    }
}
