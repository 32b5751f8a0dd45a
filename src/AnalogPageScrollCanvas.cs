/*
 * Page scroll where a full-screen drag moves the strip exactly one page width,
 * oneScrollDistance.x.
 */
using UnityEngine;

public class AnalogPageScrollCanvas<T> : AnalogPageScroll<T>
{
	protected override float ScreenWidth
	{
		get
		{
			return (float)oneScrollDistance.x;
		}
	}

	public override void Init(AnalogPageScrollListener<T> listener, Vector3 oneScrollDistance, bool reverse = false, bool inputInvert = false)
	{
		base.Init(listener, oneScrollDistance, reverse, inputInvert);
	}
}
