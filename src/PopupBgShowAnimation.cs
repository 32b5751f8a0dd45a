/*
 * Takes the fade curve, duration and final colour from PopupAnimationDB. These are set before
 * base.Init, which applies the starting alpha.
 */
using UnityEngine;


public class PopupBgShowAnimation : ImageAlphaAnimation
{
	protected override void Init()
	{
		this.alphaCurve = DBs.PopupAnimationDB.FadeCurve;
		this.duration = DBs.PopupAnimationDB.FadeDuration;
		this.maxAlpha = DBs.PopupAnimationDB.FinalColor.a;
		this.GetComponent<UnityEngine.UI.Image>().color = DBs.PopupAnimationDB.FinalColor;

		base.Init();
	}
}
