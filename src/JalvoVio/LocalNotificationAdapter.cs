/*
 * Schedules recurring local reminder notifications on Android around the app's pause and resume.
 * Awake cancels pending notifications. ScheduleDailyHintNotification stores a target time in
 * device storage. On pause, or through BeforeQuitSchedule, UpdateNotification turns that time and
 * a fixed list of day offsets into six scheduled notifications. On resume, every pending
 * notification is cancelled again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JalvoVio
{
    public class LocalNotificationAdapter : Singleton<LocalNotificationAdapter>
    {
        private const int SEC = 1;

        private const int MIN = 60;

        private const int HOUR = 3600;

        private const int DAY = 86400;

        private bool initialized;

        [SerializeField]
        private string notificationTitle;

        [SerializeField]
        private string hintNotificationText;

        [SerializeField]
        private string fuelNotificationText;

        private bool shouldQuit;

        private AndroidNotificationManager notificationManager;

        /// <summary>
        /// Day offsets used to space the notifications. Each entry yields one notification, so the
        /// list length sets how many are scheduled.
        /// </summary>
        private readonly List<int> notificationInDays = new List<int>
        {
            1,
            2,
            3,
            5,
            7,
            14
        };

        public LocalNotificationAdapter()
        {
        }

        /// <summary>
        /// Sets initialized only after cancelling, so UpdateNotification does nothing if it is
        /// called before this has run.
        /// </summary>
        private void Awake()
        {
            base.Awake();
            this.notificationManager = SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance;
            SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.LocadAppLaunchNotificationId();
            SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
            this.initialized = true;
        }

        private void Start()
        {
            this.InitizeNotification();
        }

        public void InitizeNotification()
        {
        }

        public void ScheduleDailyHintNotification(int inSeconds)
        {
            // Stored in UTC because UpdateNotification subtracts DateTime.UtcNow from it.
            DeviceStoredData.NotificationDate = DateTime.UtcNow.AddSeconds((double)inSeconds);
        }

        public void BeforeQuitSchedule()
        {
            this.UpdateNotification();
        }

        public void OnApplicationPause(bool pausing)
        {
            if (pausing)
            {
                this.UpdateNotification();
            }
            else
            {
                SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
            }
        }

        /// <summary>
        /// All times are seconds from now. If the stored date is more than 10 seconds away, the
        /// first notification fires then and the rest follow at whole-day steps. For example, 3600
        /// seconds left gives 3600, 90000, 176400, 349200, 522000 and 1126800. Otherwise the
        /// offsets are used directly, giving 86400 through 1209600. IDs run from 1 upward in list
        /// order.
        /// </summary>
        private void UpdateNotification()
        {
            if (!this.initialized)
            {
                return;
            }
            this.notificationManager.CancelAllLocalNotifications();
            int index = 1;
            int seconds = (int)(DeviceStoredData.NotificationDate - DateTime.UtcNow).TotalSeconds;
            List<int> notifTimes = new List<int>();
            List<int> days = new List<int>(this.notificationInDays);
            if (seconds > 10)
            {
                days.ForEach(delegate (int v)
                {
                    notifTimes.Add(seconds + (v - 1) * 86400);
                });
            }
            else
            {
                days.ForEach(delegate (int v)
                {
                    notifTimes.Add(v * 86400);
                });
            }
            foreach (int notifTime in notifTimes)
            {
                int time = notifTime;
                // The body text is chosen again for each notification, using the fuel text when
                // FuelExperiments.IsOn and the hint text otherwise. The title is always the same.
                string message = (!FuelExperiments.IsOn) ? LocHelper.GetString(this.hintNotificationText) : LocHelper.GetString(this.fuelNotificationText);
                this.ScheduleNotification(index++, LocHelper.GetString(this.notificationTitle), message, time, true);
            }
        }

        private void ScheduleNotification(int index, string title, string message, int time, bool useSound)
        {
            // In debug builds the computed time is replaced with 60 seconds per index, so
            // notifications 1 to 6 arrive at 60 to 360 seconds.
            if (Debug.isDebugBuild)
            {
                Debug.LogWarning("ScheduledNotification " + index + " : " + message + " : " + time + " : " + useSound);
                time = 60 * index;
            }
            AndroidNotificationBuilder androidNotificationBuilder = new AndroidNotificationBuilder(index, title, message, time);
            androidNotificationBuilder.ShowIfAppIsForeground(true);
            androidNotificationBuilder.SetIconName("notif_small");
            androidNotificationBuilder.SetLargeIcon("notif_large");
            this.notificationManager.ScheduleLocalNotification(androidNotificationBuilder);
        }
    }
}
