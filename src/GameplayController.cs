/*
 * Classifies the player's position after a move as Won, Lose or Normal. Win is tested first, so a
 * winning finish field is never reported as lost. Only the swipe direction and its two
 * perpendicular turns are examined; the way back is not.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameplayController
{
	public GameplayState CheckPlayerState(SwipeDirection lastSwipeDirection, VisualField currentField, VisualLevel currentLevel)
	{
		if (CheckIfPlayerWin(lastSwipeDirection, currentField, currentLevel))
		{
			return GameplayState.Won;
		}
		else if (CheckIfPlayerLoose(lastSwipeDirection, currentField, currentLevel))
		{
			return GameplayState.Lose;
		}
		else
		{
			return GameplayState.Normal;
		}
	}

	private bool CheckIfPlayerWin(SwipeDirection lastSwipeDirection, VisualField currentField, VisualLevel currentLevel)
	{
		bool canFinish = false;

		if (currentField.Field.IsFinishField && currentLevel.ExistingFieldsOnLevel() == 1)
		{
			canFinish = true;
		}

		return canFinish;
	}

	private bool CheckIfPlayerLoose(SwipeDirection lastSwipeDirection, VisualField currentField, VisualLevel currentLevel)
	{
		bool isLose = false;

		int fieldOnMap = currentLevel.ExistingFieldsOnLevel();

		// The start field, and any level with one field left, skip the dead-end test.
		if(fieldOnMap > 1 && !currentField.Field.IsStartField)
		{
			if((currentField.GetField(lastSwipeDirection) == null
				&& currentField.GetField(lastSwipeDirection.FlipMin90Deg()) == null
				&& currentField.GetField(lastSwipeDirection.FlipPluz90Deg()) == null)
			|| IsOnlyMoveToFinishFieldAvailable(lastSwipeDirection,currentField,fieldOnMap))
			{
				isLose = true;
			}
		}

		// With one field left, any field but the finish means the game is lost.
		if(!currentField.Field.IsFinishField && fieldOnMap == 1)
		{
			isLose = true;
		}

		return isLose;
	}

	private bool IsOnlyMoveToFinishFieldAvailable(SwipeDirection lastSwipeDirection, VisualField currentField,
		int fieldOnMap)
	{
		// Avoiding losing, if only VisualField which we can move to, is a finish VisualField
		List<VisualField> notNullField = new List<VisualField>();

		notNullField.Add(currentField.GetField(lastSwipeDirection));
		notNullField.Add(currentField.GetField(lastSwipeDirection.FlipMin90Deg()));
		notNullField.Add(currentField.GetField(lastSwipeDirection.FlipPluz90Deg()));

		bool existFinishField = false;

		foreach (var field in notNullField)
		{
			if (field != null)
			{
				existFinishField |= field.Field.IsFinishField;
			}
		}

		// True when the single neighbour is the finish and more than two fields are counted. For
		// example, 3 counted gives true and a loss, while 2 counted gives false and the finish
		// move stays open.
		return notNullField.Count(x => x != null) == 1 && existFinishField && fieldOnMap > 2;
	}
}
