/*
 * Moves the object every frame by velocity curves rotated into its facing direction and multiplied
 * by deltaTime × speed. Movement accumulates, so the path depends on frame timing, and Restart
 * returns the object to the position captured at Init.
 */
using UnityEngine;


public class VelocityAnimation : BaseAnimation
{
	[SerializeField]
	private AnimationCurve velocityX;
	[SerializeField]
	private AnimationCurve velocityY;
	[SerializeField]
	private AnimationCurve velocityZ;
	[SerializeField]
	private float speed = 5;
	private Vector3 startPosition;



	protected override void Init()
	{
		this.startPosition = this.transform.position;
	}



	protected override void Calculate( float phase)
	{
		this.transform.position = this.transform.position + (Quaternion.LookRotation(this.transform.forward) * new Vector3(this.velocityX.Evaluate(phase), this.velocityY.Evaluate(phase), this.velocityZ.Evaluate(phase)) * Time.deltaTime * this.speed);
	}



	protected override void Restart()
	{
		base.Restart();
		
		this.transform.position = this.startPosition;
	}
}
