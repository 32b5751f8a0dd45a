/*
 * Options toggle whose checked state is read from and written to the stored iOS haptic setting.
 */
using UnityEngine;

public class GUI_HapticToggle : GUI_OptionsToggle {
    public override void Init() {
        data = new DynamicProperty<bool>(
            () => { return DeviceStoredData.IOSHaptic; },
            (bool value) => {
                DeviceStoredData.IOSHaptic = value;
            }
        );
        base.Init();
    }
}
