/*
 * Eases localScale toward a smaller pressed scale, or back to the scale recorded in Init. Press
 * and Release re-enable the component. Update lerps each frame, and once within 0.01 of the target
 * it snaps exactly to it and disables itself. Init must run while the object is at rest.
 */
using UnityEngine;

public class ButtonPressScaler : MonoBehaviour
{
	[SerializeField]
	private Vector3 pressedScaleDifference;

	[SerializeField]
	private float pressSpeed;

	[SerializeField]
	private float releaseSpeed;

	private bool isPressed;

	private Vector3 defaultScale;

	private Vector3 pressedScale;

	public virtual void Init()
	{
		defaultScale = base.transform.localScale;
		pressedScale = defaultScale - pressedScaleDifference;
	}

	public virtual void Press()
	{
		base.enabled = true;
		isPressed = true;
	}

	public virtual void Release()
	{
		base.enabled = true;
		isPressed = false;
	}

	protected virtual void Update()
	{
		Vector3 targetScale;
		if (isPressed)
		{
			targetScale = pressedScale;
			base.transform.localScale = Vector3.Lerp(base.transform.localScale, pressedScale, Time.deltaTime * pressSpeed);
		}
		else
		{
			targetScale = defaultScale;
			base.transform.localScale = Vector3.Lerp(base.transform.localScale, defaultScale, Time.deltaTime * releaseSpeed);
		}
		if ((targetScale - base.transform.localScale).magnitude < 0.01f)
		{
			base.enabled = false;
			base.transform.localScale = targetScale;
		}
	}
}
