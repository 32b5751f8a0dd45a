/*
 * Options toggle whose checked state is read from and written to the stored music setting.
 */
using UnityEngine;

public class GUI_MusicToggle : GUI_OptionsToggle {
    public override void Init() {
        data = new DynamicProperty<bool>(
            () => { return DeviceStoredData.Music; },
            (bool value) => {
                DeviceStoredData.Music = value;
            }
        );
        base.Init();
    }
}
