// Stand-in for the Stan's Assets Android native plugins (notifications, package check): not their code; notifications are recorded, no package is installed.
using System;
using EngineStandIn;

public class AndroidNotificationManager : SA.Common.Pattern.Singleton<AndroidNotificationManager>
{
    public int ScheduleLocalNotification(AndroidNotificationBuilder b)
    {
        PluginRecords.Notifications.Add(b);
        return b.Id;
    }

    public void CancelAllLocalNotifications()
    {
        PluginRecords.Notifications.Clear();
    }

    public void LocadAppLaunchNotificationId()
    {
    }
}

public class AndroidNotificationBuilder
{
    public AndroidNotificationBuilder(int id, string title, string message, int time)
    {
        Id = id;
        Title = title;
        Message = message;
        Time = time;
    }

    public int Id { get; private set; }

    public string Title { get; private set; }

    public string Message { get; private set; }

    // Seconds from scheduling.
    public int Time { get; private set; }

    /// <summary>
    /// This setting and the next two are dropped here, while the plugin's builder keeps them for
    /// the notification it shows.
    /// </summary>
    public void SetIconName(string s)
    {
    }

    public void SetLargeIcon(string s)
    {
    }

    public void ShowIfAppIsForeground(bool b)
    {
    }
}

public class AndroidNativeUtility : SA.Common.Pattern.Singleton<AndroidNativeUtility>
{
    public static Action<AN_PackageCheckResult> OnPackageCheckResult;

    public void CheckIsPackageInstalled(string packageName)
    {
        FrameRunner.Later(() =>
        {
            if (OnPackageCheckResult != null)
            {
                OnPackageCheckResult(new AN_PackageCheckResult(packageName));
            }
        });
    }
}

public class AN_PackageCheckResult
{
    public string packageName;

    internal AN_PackageCheckResult(string packageName)
    {
        this.packageName = packageName;
    }

    // Not installed.
    public bool IsSucceeded
    {
        get { return false; }
    }
}
