/*
 * Counts input types and swipe accuracy for the current level and logs them only for tutorial
 * levels, those in bundle 0 of pack 0. Restart clears the counters. With a null level, Restart
 * keeps the previous tutorial flag and level id.
 */
using System.Collections.Generic;

public class TutorialLevelsAnalytic : Singleton<TutorialLevelsAnalytic>
{
	private Dictionary<InputType, int> inputs;

	private int correctSwipes;

	private int incorrectSwipes;

	private bool isInTutorial;

	private int levelID;

	protected override void Awakened()
	{
		base.Awakened();
		Restart(null);
	}

	public void Restart(Level level)
	{
		if (level != null)
		{
			isInTutorial = level.BundlePack == 0 && level.Bundle == 0;
			levelID = level.IndexInbundle;
		}
		inputs = new Dictionary<InputType, int>();
		correctSwipes = 0;
		incorrectSwipes = 0;
	}

	public void AddSteeringEvent(InputType inputType)
	{
		if (inputs.ContainsKey(inputType))
		{
			inputs[inputType]++;
		}
		else
		{
			inputs.Add(inputType, 1);
		}
	}

	public void AddSteeringEvent(float angle)
	{
		// Angles above 30 count as incorrect; exactly 30 still counts as correct.
		if (angle > 30f)
		{
			incorrectSwipes++;
		}
		else
		{
			correctSwipes++;
		}
	}

	public void LogEvents()
	{
		if (isInTutorial)
		{
			SelbeDor.PlayerInfo.Steering.SteeringTypes.LogEvent(levelID, GetSwipeCount(InputType.Swipe), GetSwipeCount(InputType.LinkinkDots), GetSwipeCount(InputType.ClickingDots), correctSwipes, incorrectSwipes);
		}
	}

	/// <summary>
	/// Input types never recorded report 0.
	/// </summary>
	private int GetSwipeCount(InputType type)
	{
		return inputs.ContainsKey(type) ? inputs[type] : 0;
	}
}
