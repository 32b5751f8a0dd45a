/*
 * Counts app run time once per second, reports retention milestones, and records per-day gameplay
 * seconds in PlayerPrefs for the first days after install. Start bumps the run counter, starts the
 * per-second coroutine and checks which retention milestones have passed since the last check.
 * Regaining focus after a long gap reports a new session. When the install-relative day advances,
 * the coroutine reports each finished day's gameplay seconds, both on their own and as a running
 * total.
 */
using UnityEngine;
using System.Collections;
using static SelbeDor.PlayerInfo.Engagement;
using static SelbeDor.Onboarding.FirstTimes;
using System;

public class TimeCounterAndRetentionReporter : MonoBehaviour
{
    const string TIME_COUNTER_LAST_TIME_ONLINE = "TIME_COUNTER_LAST_TIME_ONLINE";
    const string TIME_COUNTER_LAST_TIME_REPORTED_RETENTION = "TIME_COUNTER_LAST_TIME_REPORTED_RETENTION";

    const string SECONDS_SPENT_IN_GAME_IN_DAY = "SECONDS_SPENT_IN_GAME_IN_DAY";

    const int TIMEOUT_SESSION = 10; // in minutes

    const int RETENTION_ENGAGEMENT_STOP_MAX_VALUE = 30;

    private DateTime LastTimeOnline
    {
        get
        {
            // A missing key defaults to now, so the first focus check sees no elapsed time. Values
            // are written in round-trip "o" format and read back with DateTime.Parse.
            return DateTime.Parse(PlayerPrefs.GetString(TIME_COUNTER_LAST_TIME_ONLINE, DateTime.Now.ToString()));
        }
        set
        {
            PlayerPrefs.SetString(TIME_COUNTER_LAST_TIME_ONLINE, value.ToString("o"));
        }
    }

    private DateTime LastTimeReportedRetention
    {
        get
        {
            // The fixed early default makes sinceLastCheck negative on the first run, so day 0
            // passes the milestone check and is reported.
            return DateTime.Parse(PlayerPrefs.GetString(TIME_COUNTER_LAST_TIME_REPORTED_RETENTION, new System.DateTime(2016, 1, 1).ToString()));
        }
        set
        {
            PlayerPrefs.SetString(TIME_COUNTER_LAST_TIME_REPORTED_RETENTION, value.ToString("o"));
        }
    }

    void Start()
    {
        DeviceStoredData.TotalAppRunTimes++;
        DeviceStoredData.InstallTime = DateTime.Now;

        StartCoroutine(CounterCoroutine());
        ReportRetention();

        //check if first application start
        Singleton<CAHelper>.Instance.TryReportOneTimeEvent(AppStarted.LogEvent, "Onboarding.FirstTimes.AppStarted");
    }

    void OnApplicationFocus(bool focused)
    {
        if (focused)
        {
            // Only a return after at least ten minutes away counts as a new session. The coroutine
            // refreshes LastTimeOnline every second while the app runs, so short pauses do not
            // count.
            if ((DateTime.Now - LastTimeOnline).TotalMinutes >= TIMEOUT_SESSION)
            {
                LastTimeOnline = DateTime.Now;
                Singleton<CAHelper>.Instance.ReportOnceASession();
            }
        }
    }

    void ReportRetention()
    {
        // A milestone is reported when the last check fell before that day and now is on or after
        // it. Example: last check 1 day 4 hours after install, now 7 days 2 hours, reports days 2,
        // 3, 5 and 7.
        TimeSpan sinceLastCheck = LastTimeReportedRetention - DeviceStoredData.InstallTime;
        TimeSpan sinceInstall = DateTime.Now - DeviceStoredData.InstallTime;

        int[] daysToTrackRetention = new int[]
        {
            0, 1, 2, 3, 5, 7, 10, 14
        };
        foreach (int day in daysToTrackRetention)
        {
            if (sinceLastCheck.Days < day && sinceInstall.Days >= day)
            {
                Singleton<CAHelper>.Instance.ReportRetention(day);
            }
        }
        LastTimeReportedRetention = DateTime.Now;
    }

    IEnumerator CounterCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            LastTimeOnline = DateTime.Now;

            // Whole days since install; for example, 49 hours after install gives day 2.
            int retentionDay = GetRetentionDay();
            DeviceStoredData.SessionTime++;
            DeviceStoredData.TotalTimeInApp += TimeSpan.FromSeconds(1);

            if (Gallery.IsGameplayActive)
            {
                DeviceStoredData.TotalGameplayTime += TimeSpan.FromSeconds(1);
                // Gameplay seconds are stored only for days 0 through 30.
                if (retentionDay <= RETENTION_ENGAGEMENT_STOP_MAX_VALUE)
                {
                    AddSecondsSpentInGameInDay(retentionDay, 1);
                }
            }

            if (retentionDay > DeviceStoredData.MaxRetentionDay)
            {
                // When the day moves on, each earlier day from the previous maximum up to
                // yesterday is reported, covering days that passed while the app was closed.
                // Example: a maximum of 2 with the current day 5 reports days 2, 3 and 4.
                for (int i = DeviceStoredData.MaxRetentionDay; i < retentionDay; i++)
                {
                    if (i <= RETENTION_ENGAGEMENT_STOP_MAX_VALUE)
                    {
                        ReportSecondsSpentInGameInDay(i);
                    }
                }

                DeviceStoredData.MaxRetentionDay = retentionDay;
            }
        }
    }

    void ReportSecondsSpentInGameInDay(int day)
    {
        Separate.LogEvent(day, GetSecondsSpentInGameInDay(day));
        // The cumulative figure sums the stored seconds for days 0 through day, with days that
        // have no entry counting as 0.
        Cumulative.LogEvent(day, GetSumSecondsSpentInGameInAllDays(day));
    }

    int GetSumSecondsSpentInGameInAllDays(int maxDay)
    {
        int sum = 0;
        for (int i = 0; i <= maxDay; i++)
        {
            sum += GetSecondsSpentInGameInDay(i);
        }
        return sum;
    }

    int GetRetentionDay()
    {
        var span = DateTime.Now - DeviceStoredData.InstallTime;
        return span.Days;
    }

    void AddSecondsSpentInGameInDay(int day, int seconds)
    {
        PlayerPrefs.SetInt(SECONDS_SPENT_IN_GAME_IN_DAY + "-" + day, GetSecondsSpentInGameInDay(day) + seconds);
    }

    int GetSecondsSpentInGameInDay(int day)
    {
        return PlayerPrefs.GetInt(SECONDS_SPENT_IN_GAME_IN_DAY + "-" + day, 0);
    }
}
