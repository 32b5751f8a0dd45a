/*
 * Turns pointer events on visual fields into player moves. Pointer down records the start field
 * and resets the counter. While the pointer is pressed, each field the player's current field can
 * move to is sent as a LinkinkDots move, and the start field advances so the chain can continue.
 * Releasing on the field where the press began sends a ClickingDots move, unless SwipeHandler has
 * asked for the next release to be ignored after it fired a swipe. A field counts as reachable if
 * it is an available move or is the origin of the last move.
 */
using Unravel;
using System;
using UnityEngine;

public class ConstantSwipeHandler : MonoBehaviour
{
	public static Action<SwipeDirection, InputType> OnSwipe = default(Action<SwipeDirection, InputType>);

	private Player player;

	private PlayerMoveController playerMoveController;

	private VisualField startField;

	private UndoController undoController;

	private bool disableNextPointerUpEvent;

	public int VisitedFieldsInOneSwipe
	{
		get;
		private set;
	}

	public void Init(Player player, PlayerMoveController playerMoveController, UndoController undoController)
	{
		this.playerMoveController = playerMoveController;
		this.player = player;
		this.undoController = undoController;
	}

	public void DisableNextPointerUpEvent()
	{
		disableNextPointerUpEvent = true;
	}

	protected virtual void OnEnable()
	{
		VisualFieldsTouchDetector.OnHitVisualField_Press += OnHitVisualField_Press;
		VisualFieldsTouchDetector.OnHitVisualField_PointerUp += OnHitVisualField_PointerUp;
		VisualFieldsTouchDetector.OnHitVisualField_PointerDown += OnHitVisualField_PointerDown;
	}

	protected virtual void OnDisable()
	{
		VisualFieldsTouchDetector.OnHitVisualField_Press -= OnHitVisualField_Press;
		VisualFieldsTouchDetector.OnHitVisualField_PointerUp -= OnHitVisualField_PointerUp;
		VisualFieldsTouchDetector.OnHitVisualField_PointerDown -= OnHitVisualField_PointerDown;
	}

	private void OnHitVisualField_Press(VisualField field)
	{
		// An exception from the direction lookup or the move checks drops this event without a
		// move.
		try
		{
			SwipeDirection swipeDirection2 = LevelUtilities.GetSwipeDirection(playerMoveController.CurrentField.Field.ID, field.Field.ID);
			// Requiring the current field to equal startField means the chain continues only after
			// the player has reached the previous field.
			if (IsMoveToFieldAvailable(field, swipeDirection2) && playerMoveController.CurrentField == startField && player.InputEnable && OnSwipe != null)
			{
				OnSwipe(swipeDirection2, InputType.LinkinkDots);
				VisitedFieldsInOneSwipe++;
				startField = field;
			}
		}
		catch (Exception)
		{
		}
	}

	private void OnHitVisualField_PointerDown(VisualField field)
	{
		VisitedFieldsInOneSwipe = 0;
		startField = field;
	}

	private void OnHitVisualField_PointerUp(VisualField field)
	{
		try
		{
			SwipeDirection swipeDirection2 = LevelUtilities.GetSwipeDirection(playerMoveController.CurrentField.Field.ID, field.Field.ID);
			// After a drag move, startField is already the player's field, so the third test stops
			// the drag's final field from also firing a tap.
			if (IsMoveToFieldAvailable(field, swipeDirection2) && startField == field && startField != playerMoveController.CurrentField && player.InputEnable && OnSwipe != null && !disableNextPointerUpEvent)
			{
				OnSwipe(swipeDirection2, InputType.ClickingDots);
				VisitedFieldsInOneSwipe++;
			}
		}
		catch (Exception)
		{
		}
		// This reset is outside the try block, so the suppression covers exactly one release even
		// when the checks throw.
		disableNextPointerUpEvent = false;
	}

	private bool IsMoveToFieldAvailable(VisualField field, SwipeDirection direction)
	{
		PlayerMove lastMove = undoController.GetLastMove();
		bool flag = false;
		if (lastMove != null)
		{
			// Stepping back onto the field of the last move is allowed even when that field is not
			// among the available moves.
			flag = (lastMove.From == field);
		}
		return flag || playerMoveController.GetAvailableMoves().Contains(field);
	}
}
