using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The options panel of the start scene: music, effects and haptics toggles and the language.
/// </summary>
public class OptionsController : MonoBehaviour
{
    [SerializeField]
    private GameObject panel;

    [SerializeField]
    private List<GUI_OptionsToggle> toggles;

    /// <summary>
    /// The toggles read the stored values each time the panel opens.
    /// </summary>
    public void Show()
    {
        toggles.ForEach(x => x.Init());
        panel.SetActive(true);
    }

    /// <summary>
    /// The close button's action: on TV the focus goes back to the options button.
    /// </summary>
    public void Hide()
    {
        panel.SetActive(false);
        StartSceneNavigationController.OnOptionsClosed();
    }

    public void OnSetLanguageClicked(AvailableLanguages language)
    {
        LocHelper.SetLanguage(language);
    }
}
