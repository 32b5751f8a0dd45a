/*
 * Scales relative to the scale captured at Init. LerpUnclamped(from, to, curve) gives a value;
 * with (0,0,0) to (1,1,1) at curve 0.5 that is (0.5,0.5,0.5), which Multiply combines with the
 * start scale.
 */
using UnityEngine;


public class ScaleAnimationRelative : BaseAnimation
{
	[SerializeField]
	protected AnimationCurve scaleCurve;
	[SerializeField]
	protected Vector3 from;
	[SerializeField]
	protected Vector3 to;
	private Vector3 startScale;



	protected override void Init()
	{
		this.startScale = this.transform.localScale;
	}



	protected override void Calculate( float phase)
	{
		Vector3 value = Vector3.LerpUnclamped(this.from, this.to, this.scaleCurve.Evaluate(phase));

		this.transform.localScale = this.startScale.Multiply(value);
	}
}
