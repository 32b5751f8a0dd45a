/*
 * Pooled frame that shows a one-based level number together with a lock and a second background.
 * Init resets these for a given level, and returning the frame to the pool restores the text's
 * visibility, full alpha and layer order.
 */
using UnityEngine;

public class PictureFrame : PoolingObject<PictureFrame> {
	[SerializeField] private GameObject bg2 = null;
	[SerializeField] private Lock lockObj = null;
	[SerializeField] private TextMesh levelNumberText = null;
	[SerializeField] private MeshTextOrderInLayer textOrderInLayer = null;
	[SerializeField] private BaseAnimation textShowAnimation = null;
	[SerializeField] private BaseAnimation textHideAnimation = null;

	public void Init(int levelID) {
		bg2.SetActive(false);
		// levelID is zero-based, so level 0 shows "1".
		levelNumberText.text = (levelID + 1).ToString();
		ShowLevelNumber();
		lockObj.Restart();
	}

	public void HideLevelNumber(bool animation = false) {
		if (animation) {
			// With animation the text object is not deactivated here; only the hide animation is
			// started.
			textHideAnimation.StartAnimation();
		} else {
			levelNumberText.gameObject.SetActive(false);
		}
	}

	public void ShowLevelNumber(bool animation = false) {
		levelNumberText.gameObject.SetActive(true);
		if (animation) {
			textShowAnimation.StartAnimation();
		}
	}

	protected override void BeforeReturnToPool() {
		ShowLevelNumber();
		// Resets the text to full opacity so that a faded text does not carry over to the frame's
		// next use.
		levelNumberText.color = levelNumberText.color.ChangeA(1);
		textOrderInLayer.Restart();
	}
}
