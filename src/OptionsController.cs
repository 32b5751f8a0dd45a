using System.Collections.Generic;
using MenuNavigation;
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
    /// The toggles read the stored values each time the panel opens. On TV the panel's first
    /// element takes the focus and the remote's Menu button closes it.
    /// </summary>
    public void Show()
    {
        toggles.ForEach(x => x.Init());
        panel.SetActive(true);
        if (PlatformRecognition.IsTV)
        {
            NavigationController.Instance.ActivateOnlyElement(panel.GetComponentInChildren<NavigationElement>());
            BackButtonSupport_TV.Instance.Add(Hide);
        }
    }

    /// <summary>
    /// The close button's action: on TV the focus goes back to the options button.
    /// </summary>
    public void Hide()
    {
        panel.SetActive(false);
        if (PlatformRecognition.IsTV)
        {
            BackButtonSupport_TV.Instance.Remove(Hide);
        }
        StartSceneNavigationController.OnOptionsClosed();
    }

    public void OnSetLanguageClicked(AvailableLanguages language)
    {
        LocHelper.SetLanguage(language);
    }
}
