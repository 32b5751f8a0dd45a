/*
 * Moves a VisualLevel through SetPosition, from a recorded start position by offset ×
 * moveCurve(phase). The start is recorded again on Restart, so each run is relative to where the
 * level is at that time.
 */
using UnityEngine;


public class LevelPositionAnimation : BaseAnimation
{
	[SerializeField]
	private AnimationCurve moveCurve;
	[SerializeField]
	private Vector3 offset;
	[SerializeField]
	private VisualLevel level;
	private Vector3 startPosition;



	public Vector3 Offset
	{
		set { this.offset = value; }
		get { return this.offset; }
	}



	protected override void Init()
	{
		this.startPosition = this.level.transform.position;
	}



	public override void Skip()
	{
		if (this.animating)
		{
			base.Skip();
			// This moves this component's own transform, not the level, to 9999 on every axis.
			this.transform.position = 9999 * Vector3.one;
		}
	}



	protected override void Restart()
	{
		base.Restart();
		this.startPosition = this.level.transform.position;
	}



	protected override void Calculate( float phase)
	{
		this.level.SetPosition(this.startPosition + (this.offset * this.moveCurve.Evaluate(phase)));
	}
}
