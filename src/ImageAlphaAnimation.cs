/*
 * Fades a UI Image as a BaseAnimation. Each Calculate sets the alpha to alphaCurve(phase) ×
 * maxAlpha. Init and Restart both reset the alpha to the curve's value at 0.
 */
using UnityEngine;


public class ImageAlphaAnimation : BaseAnimation
{
	[SerializeField]
	protected AnimationCurve alphaCurve;
	private UnityEngine.UI.Image image;



	[SerializeField]
	protected float maxAlpha = 1;



	protected override void Init()
	{
		this.image = this.GetComponent<UnityEngine.UI.Image>();
		this.SetAlpha(this.alphaCurve.Evaluate(0) * this.maxAlpha);
	}



	protected override void Calculate( float phase)
	{
		this.SetAlpha(this.alphaCurve.Evaluate(phase) * this.maxAlpha);
	}



	protected override void Restart()
	{
		base.Restart();
		this.SetAlpha(this.alphaCurve.Evaluate(0) * this.maxAlpha);
	}



	private void SetAlpha( float value)
	{
		CommonMethods.SetAlphaToImage(this.image, value);
	}



	/// <summary>
	/// Takes effect on the next Calculate or Restart; the current alpha is not reapplied.
	/// </summary>
	public void SetMaxAlpha( float value)
	{
		this.maxAlpha = value;
	}
}
