/*
 * Assigns each player a persistent levels-difficulty experiment value, drawn once from GTM weights
 * and stored through PrefsDataFacade, and keeps a cached copy for reads. Awakened draws the value
 * only while the stored one is NotSet. An Auto draw also gets a concrete 0-4 difficulty index via
 * AutoLevelsVariation, which LevelsDifficultyAutoBalancer may later overwrite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelsExperiments : Singleton<LevelsExperiments>
{
	private LevelsExperimentValue cashedVariation;

	public LevelsExperimentValue Variation
	{
		get
		{
			return this.cashedVariation;
		}
		// Writes the stored value and the cache together, so they never diverge through this
		// setter.
		set
		{
			this.CloudVariation = value;
			this.cashedVariation = value;
		}
	}

	public int AutoLevelsVariation
	{
		get
		{
			return PrefsDataFacade.Instance.GetLevelsAutoVariant();
		}
		set
		{
			PrefsDataFacade.Instance.SetLevelsAutoVariant(value);
		}
	}

	private LevelsExperimentValue CloudVariation
	{
		get
		{
			return PrefsDataFacade.Instance.GetLevelsExperimentVariant();
		}
		set
		{
			PrefsDataFacade.Instance.SetLevelsExperimentVariant(value);
		}
	}

	protected override void Awakened()
	{
		if (this.CloudVariation == LevelsExperimentValue.NotSet)
		{
			// A freshly drawn player is marked as not having had the difficulty experiment.
			// Returning players are marked as having had it unless the combo-variant flag is set.
			PrefsDataFacade.Instance.SetHadDifficultyExp(false);
			LevelsExperimentValue randomVariation = this.GetRandomVariation(GTMParameters.LevelsVariantsAvailable);
			this.CloudVariation = randomVariation;
			this.cashedVariation = randomVariation;
			if (this.CloudVariation == LevelsExperimentValue.Auto)
			{
				this.AutoLevelsVariation = this.GetNotAutoVariation(GTMParameters.LevelsVariantsAvailable);
			}
		}
		else
		{
			this.cashedVariation = this.CloudVariation;
			if (PrefsDataFacade.Instance.GetHadLevelsComboVariant())
			{
				PrefsDataFacade.Instance.SetHadDifficultyExp(false);
			}
			else
			{
				PrefsDataFacade.Instance.SetHadDifficultyExp(true);
			}
		}
	}

	private LevelsExperimentValue GetRandomVariation(string weightsText)
	{
		// Missing or empty weights, and any parse failure, fall back to Easy.
		if (weightsText == null || weightsText.Length == 0)
		{
			return LevelsExperimentValue.Easy;
		}
		try
		{
			List<ObjectWithProbability<LevelsExperimentValue>> parsedExperimentData = this.GetParsedExperimentData(weightsText);
			LevelsExperimentValue result = parsedExperimentData.RandomWithProbability<LevelsExperimentValue>();
			return result;
		}
		catch (Exception)
		{
		}
		return LevelsExperimentValue.Easy;
	}

	private int GetNotAutoVariation(string weightsText)
	{
		if (weightsText == null || weightsText.Length == 0)
		{
			return 0;
		}
		try
		{
			List<ObjectWithProbability<LevelsExperimentValue>> parsedExperimentData = this.GetParsedExperimentData(weightsText);
			// Auto and NotSet are removed so the pick is a concrete difficulty, mapped to 0-4
			// below. An unmapped value or an exception gives 1, and empty weights give 0.
			parsedExperimentData.RemoveAll((ObjectWithProbability<LevelsExperimentValue> x) => x.targetObject == LevelsExperimentValue.Auto || x.targetObject == LevelsExperimentValue.NotSet);
			LevelsExperimentValue levelsExperimentValue = parsedExperimentData.RandomWithProbability<LevelsExperimentValue>();
			switch (levelsExperimentValue)
			{
			case LevelsExperimentValue.Easy:
				return 0;
			case LevelsExperimentValue.Medium:
				return 1;
			case LevelsExperimentValue.Hard:
				return 2;
			case LevelsExperimentValue.Expert1:
				return 3;
			case LevelsExperimentValue.Expert2:
				return 4;
			}
			UnityEngine.Debug.LogError("something gone wrong");
			return 1;
		}
		catch (Exception)
		{
		}
		return 1;
	}

	private List<ObjectWithProbability<LevelsExperimentValue>> GetParsedExperimentData(string text)
	{
		// Expects entries like 'Easy-30;Hard-70;': the trailing ';' is trimmed, entries are split
		// on ';', and each is split on '-' into an enum name and an integer weight, giving
		// (Easy,30) and (Hard,70).
		text = text.TrimEnd(new char[]
		{
			';'
		});
		string[] array = text.Split(new char[]
		{
			';'
		});
		List<ObjectWithProbability<LevelsExperimentValue>> list = new List<ObjectWithProbability<LevelsExperimentValue>>();
		string[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			string text2 = array2[i];
			string[] array3 = text2.Split(new char[]
			{
				'-'
			});
			try
			{
				ObjectWithProbability<LevelsExperimentValue> item = new ObjectWithProbability<LevelsExperimentValue>(this.GetParsed(array3[0]), int.Parse(array3[1]));
				list.Add(item);
			}
			catch (Exception)
			{
				// A malformed entry or unknown enum name is logged and skipped, while the other
				// entries still count.
				UnityEngine.Debug.LogError("something gone wrong");
			}
		}
		if (list.Count == 0)
		{
			// If nothing parsed, Medium with weight 100 is the only choice.
			list.Add(new ObjectWithProbability<LevelsExperimentValue>(LevelsExperimentValue.Medium, 100f));
		}
		return list;
	}

	public static LevelsExperimentValue GetParsedEnumOrDefault(int toParse)
	{
		LevelsExperimentValue result = LevelsExperimentValue.NotSet;
		// Compares against how many values the enum declares, not their numeric values; anything
		// not below that count becomes Medium, and negative inputs pass the check and are cast as
		// they are.
		if (toParse < Enum.GetValues(typeof(LevelsExperimentValue)).Length)
		{
			result = (LevelsExperimentValue)toParse;
		}
		else
		{
			result = LevelsExperimentValue.Medium;
		}
		return result;
	}

	private LevelsExperimentValue GetParsed(string enumAsString)
	{
		// Enum.Parse is case-sensitive here and throws on unknown names, which the caller's catch
		// handles.
		return (LevelsExperimentValue)Enum.Parse(typeof(LevelsExperimentValue), enumAsString);
	}
}
