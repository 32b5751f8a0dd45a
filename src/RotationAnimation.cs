/*
 * Adds per-axis Euler angles to the rotation captured at Init. Each angle is curve(phase) × ratio,
 * so a ratio of 2 with a Y curve of 45 adds 90 degrees.
 */
using UnityEngine;


public class RotationAnimation : BaseAnimation
{
	[SerializeField]
	private AnimationCurve rotationX;
	[SerializeField]
	private AnimationCurve rotationY;
	[SerializeField]
	private AnimationCurve rotationZ;
	private Vector3 startRotation;
	[SerializeField]
	private float ratio = 1;



	protected override void Init()
	{
		this.startRotation = this.transform.localRotation.eulerAngles;
	}



	protected override void Calculate( float phase)
	{
		this.transform.localRotation = Quaternion.Euler(this.startRotation + new Vector3(this.rotationX.Evaluate(phase) * this.ratio, this.rotationY.Evaluate(phase) * this.ratio, this.rotationZ.Evaluate(phase) * this.ratio));
	}
}
