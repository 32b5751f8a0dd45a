/*
 * Converts analyzed drag input into four-way swipe events. Each frame while enabled, if a touch is
 * active and the drag history exceeds the threshold, the last frame delta is rotated by
 * inputRotation and snapped to its dominant axis, and OnSwipe fires. The analyzer is then
 * deactivated, and off TV ConstantSwipeHandler is told to ignore the next release so the swipe is
 * not also taken as a tap.
 */
using System;
using UnityEngine;

public class SwipeHandler : SwipeAnalyzerListener
{
	public static Action<SwipeDirection, InputType> OnSwipe = default(Action<SwipeDirection, InputType>);

	public static float lastSwipeAngle;

	[Tooltip("Clockwise")]
	public float inputRotation;

	[SerializeField]
	private float swipeTreshhold;

	[SerializeField]
	private VisualFieldsTouchDetector visualFieldsTouchDetector;

	[SerializeField]
	private ConstantSwipeHandler constantSwipeHandler;

	private bool enable = true;

	public bool Enable
	{
		get
		{
			return enable;
		}
		set
		{
			// Re-enabling checks for a swipe immediately, but only when the touch detector reports
			// no hit and no field has been visited in the current drag.
			if (!PlatformRecognition.IsTV && !enable && value && visualFieldsTouchDetector.Hit(null) == null && constantSwipeHandler.VisitedFieldsInOneSwipe == 0)
			{
				Hit();
			}
			enable = value;
		}
	}

	protected override void Deactivate()
	{
		base.Deactivate();
	}

	private void Update()
	{
		if (Enable)
		{
			Hit();
		}
	}

	private void Hit()
	{
		if (isTouch && OnSwipe != null && SwipeAnalyzer.HistoryMagnitude > swipeTreshhold)
		{
			TriggerSwipe(SwipeAnalyzer.LastFrameInputDelta);
			Deactivate();
			if (!PlatformRecognition.IsTV)
			{
				constantSwipeHandler.DisableNextPointerUpEvent();
			}
		}
	}

	private void HandleArrows()
	{
		HandleArrow(KeyCode.LeftArrow, SwipeDirection.Left);
		HandleArrow(KeyCode.RightArrow, SwipeDirection.Right);
		HandleArrow(KeyCode.UpArrow, SwipeDirection.Up);
		HandleArrow(KeyCode.DownArrow, SwipeDirection.Down);
	}

	private void HandleArrow(KeyCode arrow, SwipeDirection direction)
	{
		if (Input.GetKeyDown(arrow))
		{
			OnSwipe(direction, InputType.Swipe);
		}
	}

	public void TriggerSwipe(Vector2 delta)
	{
		delta.Normalize();
		// For example, an inputRotation of 90 turns a delta of (1,0) into (0,1), which becomes Up.
		delta = Quaternion.AngleAxis(inputRotation, Vector3.forward) * delta;
		Vector2 vector = new Vector2(Mathf.Abs(delta.x), Mathf.Abs(delta.y));
		// The angle is unsigned, from 0 to 180 measured from the right, so upward and downward
		// swipes at the same tilt store the same value.
		lastSwipeAngle = Vector2.Angle(Vector2.right, delta);
		// When both axes are equal, the vertical branch wins.
		if (vector.x > vector.y)
		{
			OnSwipe(delta.x > 0f ? SwipeDirection.Right : SwipeDirection.Left, InputType.Swipe);
		}
		else
		{
			OnSwipe(delta.y > 0f ? SwipeDirection.Up : SwipeDirection.Down, InputType.Swipe);
		}
	}
}
