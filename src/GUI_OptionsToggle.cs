/*
 * Base for on/off option toggles. A subclass assigns data, a getter/setter pair, in its Init
 * override and then calls base Init, which draws the stored state. A click flips the stored value
 * and redraws: the tick or the x is shown, and the listed images and texts are recoloured with the
 * checked or unchecked colour from the common settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public abstract class GUI_OptionsToggle : MonoBehaviour {
    #region Properties
    [SerializeField]
    GameObject tickObject;

    [SerializeField]
    GameObject xObject;

    [SerializeField]
    List<Image> imagesToRecolor;

    [SerializeField]
    List<Text> textsToRecolor;
    #endregion

    protected DynamicProperty<bool> data;

    #region Misc
    #region API
    public virtual void Init() {
        // data must be assigned before this point, or Get dereferences null.
        SetVisuals(data.Get());
    }
    #endregion
    void SetVisuals(bool isChecked) {
        Color newColor = (isChecked) ? DBs.CommonSettingsDB.OptionsDotCheckedColor : DBs.CommonSettingsDB.OptionsDotUncheckedColor;
        tickObject.SetActive(isChecked);
        xObject.SetActive(!isChecked);

        imagesToRecolor.ForEach(x => x.color = newColor);
        textsToRecolor.ForEach(x => x.color = newColor);
    }
    #endregion

    public void OnButtonClicked() {
        data.Set(!data.Get());
        // Reads back after Set so the visuals follow whatever the store now holds.
        SetVisuals(data.Get());
    }
}
