/*
 * Forwards swipe input to the PlayerMoveController and turns a swipe back the way the player came
 * into an undo. A firm touch press makes the available fields pulse. Init must run first: it
 * stores dependencies, hooks the entry animation events and hides the object. Restart then shows
 * it and resets the move and color controllers. Input is switched off when the entry animation
 * starts and back on when it ends, at which point the move controller is told the player is ready.
 */
using UnityEngine;

public class Player : MonoBehaviour, PlayerNavigation, SwipeListener
{
	[SerializeField]
	private PlayerEntryAnimation entryAnimation;

	[SerializeField]
	private PlayerColor colorController;

	[SerializeField]
	private PlayerMoveController moveController;

	[Range(0f, 1f)]
	public float editorPressureValue;

	[Range(0f, 1f)]
	[SerializeField]
	private float minPressure;

	/// <summary>
	/// Set while pressure stays above minPressure, so fields pulse once per press rather than every
	/// frame.
	/// </summary>
	private bool isForceTouch;

	private Gallery gallery;

	private UndoController undoController;

	public bool InputEnable { get; set; }

	public void Init(PlayerMoveEvents playerMoveEvent, TraceGenerator playerTrace, Gallery gallery, UndoController undoController)
	{
		this.undoController = undoController;
		this.gallery = gallery;
		moveController.Init(playerMoveEvent, playerTrace);
		entryAnimation.Init();
		entryAnimation.OnEntryAnimationEnd += OnEntryAnimationEnd;
		entryAnimation.OnEntryAnimationStart += delegate
		{
			InputEnable = false;
		};
		Hide();
	}

	public void Restart(VisualField startField, LevelVisualFieldsProvider currentLevel)
	{
		Show();
		moveController.Restart(startField, currentLevel);
		colorController.Restart();
	}

	public PlayerEntryAnimation GetEntryAnimationController()
	{
		return entryAnimation;
	}

	public PlayerMoveController GetMoveController()
	{
		return moveController;
	}

	public void PerformMove(SwipeDirection swipeDirection)
	{
		moveController.PerformMove(swipeDirection);
	}

	void SwipeListener.OnSwipe(SwipeDirection swipeDirection)
	{
		if (!IsMoveAvailable())
		{
			return;
		}
		// Swiping opposite to the last move undoes it, except on the start field, where the swipe
		// is tried as an ordinary move.
		if (swipeDirection == moveController.LastSwipeDirection.Opposite() && !moveController.IsOnStartField)
		{
			undoController.Undo();
		}
		else
		{
			PerformMove(swipeDirection);
		}
	}

	private void Update()
	{
		float num = TouchPressure();
		// The pulse fires only on the first frame over the threshold. For example, with
		// minPressure 0.5, a press at 0.6 pulses once, holding it does nothing more, and dropping
		// to 0.3 re-arms the pulse.
		if (IsMoveAvailable() && num > minPressure)
		{
			if (!isForceTouch)
			{
				isForceTouch = true;
				gallery.CurrentLevel.Visual.FieldsPulse.PulseAvailableFields(1f);
			}
		}
		else
		{
			isForceTouch = false;
		}
	}

	private float TouchPressure()
	{
		// Returns 0 when pressure is unsupported or nothing touches the screen; 0 never exceeds a
		// minPressure in the 0 to 1 range, so no pulse follows.
		if (Input.touchPressureSupported && Input.touchCount > 0)
		{
			return Input.GetTouch(0).pressure;
		}
		return 0f;
	}

	private bool IsMoveAvailable()
	{
		// Moves need a current field (set by Restart), enabled input and an active object.
		return moveController.CurrentField != null && InputEnable && base.gameObject.activeInHierarchy;
	}

	private void OnEntryAnimationEnd()
	{
		moveController.OnPlayerReadyToGame();
		InputEnable = true;
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
	}

	public void EnableInput()
	{
		InputEnable = true;
	}

	public void DisableInput()
	{
		InputEnable = false;
	}
}
