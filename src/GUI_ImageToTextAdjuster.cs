/*
 * Resizes its RectTransform each frame to fit the digits in a text, estimating width from
 * per-digit widths in the common settings. The new width is the base width plus the scaled text
 * width, and never less than minWidth.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GUI_ImageToTextAdjuster : MonoBehaviour {
    [SerializeField]
    Text text;

    [SerializeField]
    float minWidth = 512;

    [SerializeField]
    float scaleFactor = 1f;

    RectTransform rect;

    bool initialized;
    string lastText = string.Empty;
    float startWidth = -1;

    void Awake() {
        rect = GetComponent<RectTransform>();

        lastText = text.text;

        // Worked example: a width of 600 with "12" measuring 40 gives a base of 560; later "123"
        // measuring 60 at scale 1 gives 620.
        startWidth = rect.sizeDelta.x - GetTextWidth(text.text);

        initialized = true;
    }

    void Update() {
        Refresh();
    }

    public void Refresh() {
		if (initialized) {
			float targetWidth = startWidth + (GetTextWidth(text.text) * scaleFactor);
			rect.sizeDelta = rect.sizeDelta.ChangeX(Mathf.Max(minWidth, targetWidth));
			lastText = text.text;
		}
    }

    float GetTextWidth(string text) {
        float[] numbersWidth = DBs.CommonSettingsDB.NumbersWidth;

        float output = 0;
        for (int i = 0; i <= 9; ++i) {
            // char.GetNumericValue returns -1 for non-digits, so those characters match no index
            // and add no width.
            output += (((float)text.Count(x => (int)char.GetNumericValue(x) == i)) * DBs.CommonSettingsDB.NumbersWidth[i]);
        }

        return output;
    }
}
