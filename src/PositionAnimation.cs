/*
 * Offsets localPosition from a base position by offset × moveCurve(phase).
 */
using UnityEngine;


public class PositionAnimation : BaseAnimation
{
	[SerializeField]
	private AnimationCurve moveCurve;
	[SerializeField]
	private Vector3 offset;
	private Vector3 startPosition;

	/// <summary>
	/// Because of this flag the base position is captured only on the first Init. Later runs offset
	/// from that original spot, not from where the previous run ended.
	/// </summary>
	bool firstInit = true;



	public Vector3 Offset
	{
		set { this.offset = value; }
		get { return this.offset; }
	}



	protected override void Init()
	{
		if (this.firstInit == true)
		{
			this.startPosition = this.transform.localPosition;
			this.firstInit = false;
		}
	}



	protected override void Restart()
	{
		base.Restart();
	}



	protected override void Calculate( float phase)
	{
		this.transform.localPosition = this.startPosition + (this.offset * this.moveCurve.Evaluate(phase));
	}
}
