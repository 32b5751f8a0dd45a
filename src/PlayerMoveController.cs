/*
 * Tracks the player's current field and last swipe direction, validates moves and carries them out
 * or undoes them. A valid move fires field exit and enter callbacks, animates and traces the path,
 * updates state and reports a successful PlayerMove. An invalid move plays a bump in place and
 * reports a failed move. Undo animates in reverse and erases the trail. Init and then Restart must
 * run before any move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerMoveController : MonoBehaviour, PlayerAvailableMovesProvider, Undoable
{
	public SwipeDirection LastSwipeDirection { get; private set; }

	public VisualField CurrentField { get; private set; }

	public bool IsOnStartField
	{
		get
		{
			// Requires CurrentField, which Restart sets.
			return CurrentField.Field.IsStartField;
		}
	}

	[SerializeField]
	private DistanceDependSpriteAnimation animation;

	private LevelVisualFieldsProvider currentLevel;

	private PlayerMoveEvents playerMoveEvent;

	private TraceGenerator playerTrace;

	/// <summary>
	/// Lets PrefsDataFacade.OnPlayerMove be called once per level, on the first valid move; Restart
	/// clears it.
	/// </summary>
	private bool playerHasMovedInCurrentLevel = false;

	public void Init(PlayerMoveEvents playerMoveEvent, TraceGenerator playerTrace)
	{
		this.playerMoveEvent = playerMoveEvent;
		this.playerTrace = playerTrace;
		playerHasMovedInCurrentLevel = false;
	}

	public void Restart(VisualField startField, LevelVisualFieldsProvider currentLevel)
	{
		this.currentLevel = currentLevel;
		playerTrace.Restart();
		animation.Restart();
		CurrentField = startField;
		base.transform.position = CurrentField.transform.position;
		playerHasMovedInCurrentLevel = false;
	}

	public void OnPlayerReadyToGame()
	{
		CurrentField.OnPlayerEnter(null, true);
	}

	public void PerformMove(SwipeDirection direction)
	{
		VisualField field = CurrentField.GetField(direction);
		if (IsMoveAvailable(field, direction))
		{
			if (!playerHasMovedInCurrentLevel)
			{
				Singleton<PrefsDataFacade>.Instance.OnPlayerMove();
			}
			playerHasMovedInCurrentLevel = true;
			Singleton<SoundManager>.Instance.PlayMove();
			CurrentField.OnPlayerExit();
			// MoveTo animates and traces from CurrentField, so it must run before CurrentField is
			// updated.
			MoveTo(field, direction, OnMoveEnd, false);
			field.OnPlayerEnter(CurrentField, true);
			VisualField from = CurrentField;
			CurrentField = field;
			// Built before LastSwipeDirection changes, so PreviousDirection holds the direction of
			// the move before this one.
			PlayerMove move = new PlayerMove(from, CurrentField, direction, LastSwipeDirection);
			LastSwipeDirection = direction;
			playerMoveEvent.OnPlayerMoveStart(move, true);
			Haptic(iOSHapticFeedback.iOSFeedbackType.SelectionChange);
		}
		else
		{
			Singleton<SoundManager>.Instance.PlayMoveWrongDirection();
			// Moving to the current field plays a bump toward the swipe without changing state; no
			// end callback is passed, so AfterPlayerMove is not raised.
			MoveTo(CurrentField, direction, null, false);
			PlayerMove move2 = new PlayerMove(CurrentField, CurrentField, direction, LastSwipeDirection);
			playerMoveEvent.OnPlayerMoveStart(move2, false);
			Haptic(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
		}
	}

	public void Undo(VisualField to, SwipeDirection moveDirection, SwipeDirection previousDirection)
	{
		Haptic(iOSHapticFeedback.iOSFeedbackType.SelectionChange);
		Singleton<SoundManager>.Instance.OnUndoUsed();
		// As in PerformMove, MoveTo runs before CurrentField changes so the reverse animation
		// starts at the field being left. Restoring LastSwipeDirection re-enables the moves that
		// the undone swipe had blocked.
		MoveTo(to, moveDirection, OnUndoEnd, true);
		CurrentField = to;
		LastSwipeDirection = previousDirection;
	}

	/// <summary>
	/// Undo is refused on the start and finish fields and before Restart.
	/// </summary>
	public bool IsUndoAvailable()
	{
		return CurrentField != null && !CurrentField.Field.IsStartField && !CurrentField.Field.IsFinishField;
	}

	public List<VisualField> GetAvailableMoves()
	{
		List<VisualField> list = new List<VisualField>();
		List<SwipeDirection> list2 = Enum.GetValues(typeof(SwipeDirection)).Cast<SwipeDirection>().ToList();
		foreach (SwipeDirection item in list2)
		{
			VisualField field = CurrentField.GetField(item);
			if (IsMoveAvailable(field, item))
			{
				list.Add(field);
			}
		}
		return list;
	}

	/// <summary>
	/// The target must exist. On a level with more than two fields the finish is never a target;
	/// with exactly two, only the finish is. From the start field any direction is allowed;
	/// elsewhere the opposite of the last swipe is refused. For example, on a middle field after a
	/// Right swipe, Left is rejected, and Player turns that swipe into an undo.
	/// </summary>
	private bool IsMoveAvailable(VisualField to, SwipeDirection direction)
	{
		return to != null && ((currentLevel.ExistingFieldsOnLevel() > 2 && !to.Field.IsFinishField) || (currentLevel.ExistingFieldsOnLevel() == 2 && to.Field.IsFinishField)) && (IsOnStartField || (!CurrentField.Field.IsStartField && direction != LastSwipeDirection.Opposite()));
	}

	private void MoveTo(VisualField field, SwipeDirection direction, Action onMoveEnd, bool reverse)
	{
		animation.Move(CurrentField, field, direction, onMoveEnd, reverse);
		if (reverse)
		{
			field.EraseTrail(true);
		}
		else
		{
			playerTrace.Trace(CurrentField, field, true);
		}
	}

	/// <summary>
	/// Only while the haptics option is on.
	/// </summary>
	private static void Haptic(iOSHapticFeedback.iOSFeedbackType type)
	{
		if (DeviceStoredData.IOSHaptic)
		{
			iOSHapticFeedback.Instance.Trigger(type);
		}
	}

	/// <summary>
	/// Unlike OnMoveEnd, this raises no AfterPlayerMove.
	/// </summary>
	private void OnUndoEnd()
	{
		base.transform.position = CurrentField.transform.position;
		animation.SetStaticTexture();
	}

	private void OnMoveEnd()
	{
		base.transform.position = CurrentField.transform.position;
		animation.SetStaticTexture();
		playerMoveEvent.AfterPlayerMove();
	}
}
