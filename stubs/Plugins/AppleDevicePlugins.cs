// Stand-in for the iOS haptic feedback and Apple TV detection plugins (iOSHapticFeedback, TVAppController): not their code; calls are recorded, the device is not a TV.
using System;
using EngineStandIn;

public class iOSHapticFeedback : SA.Common.Pattern.Singleton<iOSHapticFeedback>
{
    public enum iOSFeedbackType
    {
        SelectionChange,
        ImpactLight
    }

    public void Trigger(iOSFeedbackType t)
    {
        PluginRecords.Calls.Add("Haptic." + t);
    }
}

public class TVAppController : SA.Common.Pattern.Singleton<TVAppController>
{
    public static Action DeviceTypeChecked;

    public bool IsRuningOnTVDevice
    {
        get { return false; }
    }

    public void CheckForATVDevice()
    {
        PluginRecords.Calls.Add("TV.CheckForATVDevice");
        if (DeviceTypeChecked != null)
        {
            DeviceTypeChecked();
        }
    }
}
