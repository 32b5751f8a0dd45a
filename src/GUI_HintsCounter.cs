/*
 * Each frame, writes the hint count and picks either the endless or the normal counter based on
 * the unlimited-hints purchase. During the tutorial both counters are hidden and the free-hints
 * badge is left as it was. The badge appears only with the per-level hint purchase, a loaded level
 * visual and at least one free hint remaining.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_HintsCounter : MonoBehaviour {
	#region Properties
	[SerializeField]
	Text hintsText;

	[SerializeField]
	Text freeHintsText;

	[SerializeField]
	GameObject freeHintsHolder;

	[SerializeField]
	GameObject nonEndlessHolder;

	[SerializeField]
	GameObject endlessHolder;

	[SerializeField]
	Gallery gallery;

	[SerializeField]
	GameDirector gameDirector;
	#endregion

	#region Misc
	void Update() {
		hintsText.text = PrefsDataFacade.Instance.GetHintsCount().ToString();

		Level level = gallery.CurrentLevel;

		if (LevelSelector.IsInTutorial) {
			endlessHolder.SetActive(false);
			nonEndlessHolder.SetActive(false);
		}
		else {
			// The null checks come before the Visual access, so a missing level or visual hides
			// the badge instead of throwing.
			if (PrefsDataFacade.Instance.WasIAPBought(IAPProduct.HintPerLevel) && level != null && level.Visual != null && gameDirector.FreeHintsCount > 0) {
				freeHintsHolder.gameObject.SetActive(true);
				freeHintsText.text = gameDirector.FreeHintsCount.ToString();
			}
			else {
				freeHintsHolder.gameObject.SetActive(false);
			}

			if (PrefsDataFacade.Instance.WasIAPBought(IAPProduct.UnlimitedHints)) {
				endlessHolder.SetActive(true);
				nonEndlessHolder.SetActive(false);
			}
			else {
				nonEndlessHolder.SetActive(true);
				endlessHolder.SetActive(false);
			}
		}
	}
	#endregion
}
