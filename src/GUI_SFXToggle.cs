/*
 * Options toggle whose checked state is read from and written to the stored sound-effects setting.
 */
using UnityEngine;

public class GUI_SFXToggle : GUI_OptionsToggle {
    public override void Init() {
        data = new DynamicProperty<bool>(
            () => { return DeviceStoredData.SFX; },
            (bool value) => {
                DeviceStoredData.SFX = value;
            }
        );
        base.Init();
    }
}
