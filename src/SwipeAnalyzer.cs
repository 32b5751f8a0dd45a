/*
 * Tracks the first touch each frame and exposes it through static properties: the start point, the
 * current and previous positions, and a short history. Update fires OnPointerDown when touching
 * begins and OnPointerUp on the first frame without touches. On that release frame, the properties
 * still report the last position. The static accessors read the instance set in Start, so they
 * need Start to have run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SwipeAnalyzer : MonoBehaviour {
	private static SwipeAnalyzer instance;

	private bool wasTouch;
	private Vector3 startSwipingPosition;
	private Vector2 inches;
	private float pxPerInchHorizontal;
	private Vector3 lastFrameInputPosition;
	private Vector3 currentFrameInputPosition;
	private float scalingFactor;
	/// <summary>
	/// True only during the frame the touch ends, so the static getters can still report the final
	/// position in that frame.
	/// </summary>
	private bool isPointerUpFrame;

	private const int HISTORY_LENGHT = 3;
	private List<Vector2> history;

	#region OnScreenEvents
	public static Action OnPointerDown = () => { };
	public static Action OnPointerUp = () => { };
	#endregion

	private Vector2 ScreenSize { get { return new Vector2(Screen.width, Screen.height); } }

	private void Start () {
		instance = this;
		scalingFactor = ScalingFactor;

		#region History
		instance.history = new List<Vector2>();
		#endregion
	}

	private void Update () {
		isPointerUpFrame = false;

		if (IsInput) {
			if (!wasTouch) {
				startSwipingPosition = InputPosition;
				// Seeding the current position with the start point makes the first frame's
				// last-frame delta zero.
				currentFrameInputPosition = InputPosition;
				OnPointerDown();
				wasTouch = true;
			}

			lastFrameInputPosition = currentFrameInputPosition;
			currentFrameInputPosition = InputPosition;

			RefreshHistory();
		} else {
			if (wasTouch) {
				isPointerUpFrame = true;
				OnPointerUp();
				ClearHistory();
			}
			wasTouch = false;
		}
	}

	#region Static Properties
	public static bool IsInput {
		get {
			return Input.touchCount > 0;
		}
	}

	public static Vector3 InputPosition {
		get {
			// Outside a touch, and not on the release frame, this reports zero rather than a stale
			// position.
			if (!IsInput && !instance.isPointerUpFrame) {
				return Vector3.zero;
			}
			if (instance.isPointerUpFrame) {
				return instance.currentFrameInputPosition;
			}

			Vector3 positionVector = Vector3.zero;
			positionVector = Input.GetTouch(0).position;
			return positionVector;
		}
	}

	public static Vector3 InputDelta {
		get {
			if (!IsInput && !instance.isPointerUpFrame) {
				return Vector3.zero;
			}

			// Measured as start minus now, so a drag to the right gives a negative x.
			Vector3 deltaVector = instance.startSwipingPosition - instance.currentFrameInputPosition;
			return deltaVector;
		}
	}

	public static Vector3 AbsInputDelta {
		get {
			return new Vector3(Mathf.Abs(InputDelta.x), Mathf.Abs(InputDelta.y), Mathf.Abs(InputDelta.z));
		}
	}

	public static Vector3 InputDeltaNormalized {
		get {
			// Each axis is the absolute delta as a fraction of the screen size, clamped to [0, 1],
			// carrying the delta's sign. For example, a 540-pixel drag on a 1080-wide screen gives
			// 0.5.
			return new Vector3(
				DeltaSign.x * Mathf.InverseLerp(0, instance.ScreenSize.x, Mathf.Abs(InputDelta.x)),
				DeltaSign.y * Mathf.InverseLerp(0, instance.ScreenSize.y, Mathf.Abs(InputDelta.y)),
				0);
		}
	}

	public static Vector3 LastFrameInputDelta {
		get {
			if (!IsInput && !instance.isPointerUpFrame) {
				return Vector3.zero;
			}

			Vector3 deltaVector = instance.lastFrameInputPosition - instance.currentFrameInputPosition;
			return deltaVector;
		}
	}

	public static Vector3 AbsLastFrameInputDelta {
		get {
			return new Vector3(Mathf.Abs(LastFrameInputDelta.x), Mathf.Abs(LastFrameInputDelta.y), Mathf.Abs(LastFrameInputDelta.z));
		}
	}

	public static float InputMagnitude {
		get {
			return (InputDelta * instance.scalingFactor).magnitude;
		}
	}

	public static float LastFrameMagnitude {
		get {
			return (LastFrameInputDelta * instance.scalingFactor).magnitude;
		}
	}

	public static float HistoryMagnitude {
		get {
			Vector2 distance = new Vector2(0, 0);

			if (instance.history.Count > 1) {
				Vector2 first = instance.history[0];
				// The clamp's value 0 is below its minimum Count - 1, so it yields Count - 1, the
				// newest entry. The distance therefore runs from the oldest to the newest of up to
				// three positions.
				Vector2 last = instance.history[Mathf.Clamp(0, instance.history.Count - 1, HISTORY_LENGHT - 1)];
				distance = first - last;
			}

			return (distance * instance.scalingFactor).magnitude;

		}
	}

	public static Vector2 HistoryDelta {
		get {
			Vector2 distance = new Vector2(0, 0);

			Vector2 first = Vector2.zero;
			Vector2 last = Vector2.zero;

			if (instance.history.Count > 1) {
				first = instance.history[0];
				last = instance.history[Mathf.Clamp(0, instance.history.Count - 1, HISTORY_LENGHT - 1)];
			}

			return first - last;
		}
	}

	public static Vector3 DeltaSign {
		get {
			return new Vector3(Mathf.Sign(InputDelta.x), Mathf.Sign(InputDelta.y), Mathf.Sign(InputDelta.z));
		}
	}

	public static float ScalingFactor {
		get {
			float scalingFactor = 1;
			int resolutionInches = 200;
			if (Screen.dpi > 0 && resolutionInches > 0) {
				// The density factor is sqrt(200 / dpi): for example, 0.5 at 800 dpi and 1 at 200
				// dpi. It stays 1 when the screen reports no dpi.
				scalingFactor = Mathf.Sqrt(resolutionInches) / Mathf.Sqrt(Screen.dpi);
			}
			return scalingFactor;
		}
	}
	#endregion

	private void RefreshHistory () {
		// Keeps at most HISTORY_LENGHT entries by dropping the oldest before each add.
		if (history.Count >= HISTORY_LENGHT) {
			history.RemoveAt(0);
		}
		history.Add(InputPosition);
	}

	private void ClearHistory () {
		history.Clear();
	}
}
