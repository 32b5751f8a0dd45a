/*
 * Scales popup content up to its original size while fading a CanvasGroup with a separate curve.
 * The CanvasGroup is added if it is missing.
 */
using UnityEngine;


public class PopupContentShowAnimation : ScaleAnimationRelative
{
	private CanvasGroup canvasGroup;
	private AnimationCurve alphaCurve;



	protected override void Init()
	{
		this.scaleCurve = DBs.PopupAnimationDB.ScaleCurve;

		this.duration = DBs.PopupAnimationDB.ScaleDuration;

		this.to = Vector3.one;

		this.canvasGroup = this.GetComponent<CanvasGroup>();
		if (this.canvasGroup == null)
		{
			this.canvasGroup = this.gameObject.AddComponent(typeof(CanvasGroup)) as CanvasGroup;
		}

		this.alphaCurve = DBs.PopupAnimationDB.ContentAlphaCurve;

		// Runs last, so the base records startScale only after the curve, duration and target are
		// set.
		base.Init();
	}



	protected override void Calculate( float phase)
	{
		base.Calculate(phase);

		this.canvasGroup.alpha = this.alphaCurve.Evaluate(phase);
	}
}
