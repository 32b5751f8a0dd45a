/*
 * Page scroll where a full-screen drag moves the strip by the orthographic camera's visible width,
 * or by one page when useCameraWidth is off.
 */
using UnityEngine;

public class AnalogPageScrollWorld<T> : AnalogPageScroll<T>
{
	[SerializeField]
	private bool useCameraWidth = true;

	[SerializeField]
	protected Camera viewCamera;

	protected float resultWidth;

	protected override float ScreenWidth
	{
		get
		{
			return resultWidth;
		}
	}

	public override void Init(AnalogPageScrollListener<T> listener, Vector3 oneScrollDistance, bool reverse = false, bool inputInvert = false)
	{
		base.Init(listener, oneScrollDistance, reverse, inputInvert);
		if (useCameraWidth)
		{
			resultWidth = GetCameraWidth();
		}
		else
		{
			resultWidth = (float)oneScrollDistance.x;
		}
	}

	/// <summary>
	/// Horizontal distance from the camera to the drag start position, in screen widths. A start of
	/// 5 and a camera at 0, with width 10, gives 0.5.
	/// </summary>
	public float GetPhase()
	{
		Vector2 cameraPosition = viewCamera.transform.position;
		Vector2 scrollStart = startPosition;
		float offset = scrollStart.x - cameraPosition.x;
		float result = offset / resultWidth;
		return result;
	}

	private float GetCameraWidth()
	{
		float height = 2f * viewCamera.orthographicSize;
		return height * viewCamera.aspect;
	}
}
