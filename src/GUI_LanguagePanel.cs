/*
 * Highlights the current language: all buttons are faded, the matching one is unfaded, and the
 * selection marker is moved over it. This runs on every language change. On enable, the marker
 * stays hidden for two frames so the layout has placed the buttons before their positions are
 * read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using MenuNavigation;
using UnityEngine;

public class GUI_LanguagePanel : MonoBehaviour {

    [SerializeField]
    List<SetLanguageButton> langButtons;

    [SerializeField]
    RectTransform selection;
    
    void OnEnable() {
        StartCoroutine(SetSelectionPostLayoutUpdate());
        LocalizationManager.OnLocalizeEvent += SetSelection;
    }

    void OnDisable() {
        LocalizationManager.OnLocalizeEvent -= SetSelection;
    }

    IEnumerator SetSelectionPostLayoutUpdate() {
        selection.gameObject.SetActive(false);
        yield return null;
        yield return null;
        SetSelection();
    }

    void SetSelection() {
        AvailableLanguages lang = LocHelper.GetCurrentLanguage();
        SetLanguageButton button = langButtons.Where(x => x.Lang == lang).FirstOrDefault();
        // With no matching button, logs an error and falls back to the first one; an empty list
        // throws here.
        if (button == null) {
            Debug.LogError("Button for selected languages has not been found");
            button = langButtons[0];
        }
        FadeAllLanguageButtons();
        button.SetFaded(false);

        Vector3 selectionPos = button.Rect.anchoredPosition;
        // Sets the marker 2 units above the button's anchored position.
        selectionPos.y += 2f;
        selection.anchoredPosition = selectionPos;
        
        selection.gameObject.SetActive(true);
    }

    void FadeAllLanguageButtons() {
        foreach (SetLanguageButton button in langButtons) {
            button.SetFaded(true);
        }
    }
}
