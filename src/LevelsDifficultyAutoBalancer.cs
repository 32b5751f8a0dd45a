/*
 * Assigns a one-time automatic difficulty to players in the Auto levels experiment by comparing
 * their early level times with per-level median times. Init must supply the LevelsTimeTracker
 * before RefreshLevelsDifficulty is called. That method picks the levels, scores the player,
 * writes the resulting 0-4 index to LevelsExperiments.AutoLevelsVariation, then sets
 * DeviceStoredData.WasAutoBalanced so it never runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelsDifficultyAutoBalancer : MonoBehaviour
{
    [Serializable]
	public class LevelTimeMedian
	{
		public int packID;

		public int bundleID;

		public int levelID;

		public int median;
	}

	[SerializeField]
	private List<LevelsDifficultyAutoBalancer.LevelTimeMedian> levelsMedians;

	private List<float> skillBounds;

	private LevelsTimeTracker levelsTimeTracker;

	public LevelsDifficultyAutoBalancer()
	{
		// Ascending thresholds that split the skill score, which lies between -1 and 1, into five
		// bands.
		this.skillBounds = new List<float>
		{
			-0.6f,
			-0.3f,
			0.1f,
			0.8f
		};
	}

	public void Init(LevelsTimeTracker levelsTimeTrancer)
	{
		this.levelsTimeTracker = levelsTimeTrancer;
	}

	public void RefreshLevelsDifficulty()
	{
		List<LevelsTimeTracker.LevelTime> list = this.GetCorrectLevels();
		// Needs at least three qualifying levels; with fewer, the call does nothing and can
		// succeed on a later call.
		if (!DeviceStoredData.WasAutoBalanced && list.Count<LevelsTimeTracker.LevelTime>() > 2 && Singleton<LevelsExperiments>.Instance.Variation == LevelsExperimentValue.Auto)
		{
			float num = list.Sum((LevelsTimeTracker.LevelTime x) => x.time);
			float playerSkill = this.GetPlayerSkill(list.ToList<LevelsTimeTracker.LevelTime>());
			int autoLevelsVariation = Singleton<LevelsExperiments>.Instance.AutoLevelsVariation;
			// For example, skill 0.5 fails the first three bounds and is below 0.8, giving
			// variation 3.
			if (playerSkill < this.skillBounds[0])
			{
				autoLevelsVariation = 0;
			}
			else if (playerSkill < this.skillBounds[1])
			{
				autoLevelsVariation = 1;
			}
			else if (playerSkill < this.skillBounds[2])
			{
				autoLevelsVariation = 2;
			}
			else if (playerSkill < this.skillBounds[3])
			{
				autoLevelsVariation = 3;
			}
			else
			{
				autoLevelsVariation = 4;
			}
			Singleton<LevelsExperiments>.Instance.AutoLevelsVariation = autoLevelsVariation;
			DeviceStoredData.WasAutoBalanced = true;
		}
	}

	private List<LevelsTimeTracker.LevelTime> GetCorrectLevels()
	{
		IEnumerable<LevelsTimeTracker.LevelTime> enumerable = from x in this.levelsTimeTracker.LevelsCompleted
		where x.packID == 0 && x.bundleID == 1
		select x;
		// Uses only pack 0 bundle 1 when it has more than three completions; otherwise it falls
		// back to bundles 0 and 1 together.
		if (enumerable != null && enumerable.Count<LevelsTimeTracker.LevelTime>() > 3)
		{
			return enumerable.ToList<LevelsTimeTracker.LevelTime>();
		}
		return (from x in this.levelsTimeTracker.LevelsCompleted
		where x.packID == 0 && (x.bundleID == 0 || x.bundleID == 1)
		select x).ToList<LevelsTimeTracker.LevelTime>();
	}

	private float GetPlayerSkill(List<LevelsTimeTracker.LevelTime> levels)
	{
		float num = 0f;
		foreach (LevelsTimeTracker.LevelTime current in levels)
		{
			try
			{
				LevelsDifficultyAutoBalancer.LevelTimeMedian levelTimeMedian = this.levelsMedians.FirstOrDefault((LevelsDifficultyAutoBalancer.LevelTimeMedian x) => x.packID == current.packID && x.bundleID == current.bundleID && x.levelID == current.levelID);
				// Faster than the median scores +1, and equal or slower scores -1. A level with no
				// median entry throws and is skipped by the catch, yet still counts in the
				// divisor. For example, 3 faster and 1 slower out of 4 gives (3-1)/4 = 0.5.
				if ((float)levelTimeMedian.median > current.time)
				{
					num += 1f;
				}
				else
				{
					num -= 1f;
				}
			}
			catch (Exception)
			{
			}
		}
		num /= (float)levels.Count;
		return num;
	}
}
