/*
 * Turns touch movement on a remote into discrete navigation steps, broadcast through
 * OnExecuteDirection. A reference point starts where the touch began. Whenever the touch is far
 * enough from it, the reference point advances 0.4 units along the movement angle and fires the
 * direction for that angle's 45-degree sector. Faster movement raises acceleration, which lowers
 * the required offset. Without a touch, every third frame is still analysed using the last angle.
 */
using System;
using UnityEngine;

public class AppleRemoteTouch : MonoBehaviour
{
	/// <summary>
	/// The empty default delegate lets it be invoked without a null check.
	/// </summary>
	public static Action<MenuNavigation.NavigationDirectionV2> OnExecuteDirection = delegate(MenuNavigation.NavigationDirectionV2 direction)
	{
	};

	private const float OFFSET_TO_TRIGGER_NAVIGATION = 0.4f;

	private const float OFFSET_TO_TRIGGER_NAVIGATION_STORE = 0.55f;

	private const float FAST_SPEED = 6f;

	private bool isDuringTouch;

	private AppleRemoteController appleRemote;

	private Vector2 lastPositionWhenTriggeredNavigation;

	private float acceleration;

	private Vector2 touchPosition = Vector2.zero;

	private float lastAngle;

	private void Start()
	{
		appleRemote = Singleton<AppleRemoteController>.Instance;
	}

	private void Update()
	{
		if (appleRemote.Touch != null)
		{
			touchPosition = appleRemote.Touch.TouchPosition;
			StartTouch();
			AnalyzeTouch(appleRemote.Touch.TouchPositionDelta, true);
		}
		else
		{
			EndTouch();
		}
		if (appleRemote.Touch == null && Time.frameCount % 3 == 0)
		{
			AnalyzeTouch(Vector2.zero, false);
		}
	}

	private void AnalyzeTouch(Vector2 delta, bool touching)
	{
		MenuNavigation.NavigationDirectionV2 direction = MenuNavigation.NavigationDirectionV2.NONE;
		Vector2 offsetFromLastTrigger = Vector2.zero;
		offsetFromLastTrigger = touchPosition - lastPositionWhenTriggeredNavigation;
		if (CheckIfOffsetIsTraveled(offsetFromLastTrigger, delta))
		{
			float angle;
			if (touching && delta != Vector2.zero)
			{
				// Vector3.Angle returns 0..180, so when the touch is below the reference point the
				// angle is mirrored into 180..360 to cover all eight sectors.
				angle = Vector3.Angle(Vector3.right, delta);
				if (touchPosition.y - lastPositionWhenTriggeredNavigation.y < 0f)
				{
					angle = 360f - angle;
				}
			}
			else
			{
				angle = lastAngle;
			}
			direction = ChooseDirection(angle);
			Vector3 step = Quaternion.Euler(new Vector3(0f, 0f, angle)) * new Vector3(0.4f, 0f, 0f);
			lastPositionWhenTriggeredNavigation += (Vector2)step;
			// Keeps the reference point inside the box spanned by the absolute coordinates of the
			// current touch position.
			lastPositionWhenTriggeredNavigation.x = Mathf.Clamp(lastPositionWhenTriggeredNavigation.x, 0f - Mathf.Abs(touchPosition.x), Mathf.Abs(touchPosition.x));
			lastPositionWhenTriggeredNavigation.y = Mathf.Clamp(lastPositionWhenTriggeredNavigation.y, 0f - Mathf.Abs(touchPosition.y), Mathf.Abs(touchPosition.y));
			OnExecuteDirection(direction);
			lastAngle = angle;
		}
		// Acceleration decays by 4 per second but never drops below 1.
		acceleration = Mathf.Max(acceleration - Time.deltaTime * 4f, 1f);
	}

	/// <summary>
	/// Each 45-degree sector, counted counter-clockwise from 0 (right), maps to one direction.
	/// Anything from 315 up falls to the last one.
	/// </summary>
	private MenuNavigation.NavigationDirectionV2 ChooseDirection(float angle)
	{
		if (angle < 45f)
		{
			return MenuNavigation.NavigationDirectionV2.ENE;
		}
		if (angle < 90f)
		{
			return MenuNavigation.NavigationDirectionV2.NEN;
		}
		if (angle < 135f)
		{
			return MenuNavigation.NavigationDirectionV2.NWN;
		}
		if (angle < 180f)
		{
			return MenuNavigation.NavigationDirectionV2.WNW;
		}
		if (angle < 225f)
		{
			return MenuNavigation.NavigationDirectionV2.WSW;
		}
		if (angle < 270f)
		{
			return MenuNavigation.NavigationDirectionV2.SWS;
		}
		if (angle < 315f)
		{
			return MenuNavigation.NavigationDirectionV2.SES;
		}
		return MenuNavigation.NavigationDirectionV2.ESE;
	}

	private MenuNavigation.NavigationDirectionV2 ConditionTrigger(float value, MenuNavigation.NavigationDirectionV2 ifPositive, MenuNavigation.NavigationDirectionV2 ifNegative)
	{
		return (!(value > 0f)) ? ifNegative : ifPositive;
	}

	/// <summary>
	/// Acceleration rises with movement speed up to 2, and the required offset is 0.4 /
	/// acceleration. Once AnalyzeTouch has run, acceleration is at least 1, so the offset stays
	/// between 0.2 and 0.4.
	/// </summary>
	private bool CheckIfOffsetIsTraveled(Vector2 lastTriggeredPositionDelta, Vector2 lastFramedelta)
	{
		acceleration = Mathf.Min(2f, acceleration + Mathf.Abs(lastFramedelta.magnitude) * 20f * Time.deltaTime);
		float speedFactor = 1f / acceleration;
		float requiredOffset = 0.4f * speedFactor;
		return lastTriggeredPositionDelta.magnitude > requiredOffset;
	}

	/// <summary>
	/// Only the first frame of a touch resets the reference point to where the touch began.
	/// </summary>
	private void StartTouch()
	{
		if (!isDuringTouch)
		{
			isDuringTouch = true;
			lastPositionWhenTriggeredNavigation = appleRemote.Touch.TouchStartPosition;
		}
	}

	private void EndTouch()
	{
		isDuringTouch = false;
	}
}
