/*
 * Sets localScale by interpolating from from to to with the curve. The interpolation is unclamped,
 * so a curve value of 1.2 overshoots to 120% of the way.
 */
using UnityEngine;


public class ScaleAnimation : BaseAnimation
{
	[SerializeField]
	protected AnimationCurve scaleCurve;
	[SerializeField]
	protected Vector3 from;
	[SerializeField]
	protected Vector3 to;



	protected override void Init()
	{

	}



	protected override void Calculate( float phase)
	{
		Vector3 value = Vector3.LerpUnclamped(this.from, this.to, this.scaleCurve.Evaluate(phase));

		this.transform.localScale = value;
	}
}
