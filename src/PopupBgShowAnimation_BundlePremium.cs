/*
 * Fades in using PopupAnimationDB's curve, duration and alpha limit, but keeps the Image's own
 * colour, which is recorded in finalColor.
 */
using UnityEngine;


public class PopupBgShowAnimation_BundlePremium : ImageAlphaAnimation
{
	private Color finalColor;

	protected override void Init()
	{
		this.finalColor = this.GetComponent<UnityEngine.UI.Image>().color; 
		this.alphaCurve = DBs.PopupAnimationDB.FadeCurve;
		this.duration = DBs.PopupAnimationDB.FadeDuration;
		this.maxAlpha = DBs.PopupAnimationDB.FinalColor.a;

		base.Init();
	}
}
