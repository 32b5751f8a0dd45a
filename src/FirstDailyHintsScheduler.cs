/*
 * The first time Start runs with daily hints enabled, this stores the next free-hints time as now
 * plus TimeSpanBetweenReward hours. Unless FuelExperiments is on, it also schedules a matching
 * local notification. A PlayerPrefs key then blocks any later run.
 */
using System;
using UnityEngine;

public class FirstDailyHintsScheduler : MonoBehaviour
{
    void Start()
    {
        if (!PlayerPrefs.HasKey("DailyHintsTimeSaved") && MonetizationExperiments.DailyHintsAmount > 0)
        {
            SetNextDailyHintsTime();   
            PlayerPrefs.SetInt("DailyHintsTimeSaved", 1);
        }
    }

    private void SetNextDailyHintsTime()
    {
        int timeSpan = DBs.CommonSettingsDB.TimeSpanBetweenReward;
        Singleton<PrefsDataFacade>.Instance.SetNextDailyFreeHintsTime(DateTime.UtcNow + TimeSpan.FromHours(timeSpan));
        if (!FuelExperiments.IsOn)
        {
            // The hour count is converted to seconds here; for example, 24 hours becomes 86400
            // seconds.
            Singleton<JalvoVio.LocalNotificationAdapter>.Instance.ScheduleDailyHintNotification(timeSpan * 60 * 60);
        }
    }
}
