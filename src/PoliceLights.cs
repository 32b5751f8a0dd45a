/*
 * Pulses blue and red lights half a cycle apart. The red lights read the curve at phase + 0.5, so
 * phase 0.7 evaluates red at 1.2; what comes back past 1 depends on the curve's wrap mode.
 */
using UnityEngine;


public class PoliceLights : BaseAnimation
{
	[SerializeField]
	private MeshRenderer[] blueLights;
	[SerializeField]
	private MeshRenderer[] redLights;
	[SerializeField]
	private AnimationCurve alphaCurve;
	[SerializeField]
	private float maxLightsScale = 1.5f;



	protected override void Calculate( float phase)
	{
		float valueBlue = this.alphaCurve.Evaluate(phase);
		
		float phaseForRed = phase + 0.5f;
		float valueRed = this.alphaCurve.Evaluate(phaseForRed);
		
		this.SetLights(valueBlue, this.blueLights);
		this.SetLights(valueRed, this.redLights);
	}



	private void SetLights( float curveValue, MeshRenderer[] lights)
	{
		foreach (MeshRenderer light in lights)
		{
			// Scale is maxLightsScale × curve value on all three axes, and intensity is 2 × curve
			// value. Each renderer needs a Light among its children.
			light.transform.localScale = new Vector3(this.maxLightsScale, this.maxLightsScale, this.maxLightsScale) * curveValue;
			light.GetComponentInChildren<Light>().intensity = 2 * curveValue;
		}
	}
}
