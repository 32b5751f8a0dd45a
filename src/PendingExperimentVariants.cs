/*
 * Queues experiment variants in PlayerPrefs and applies them later. Each entry is stored under the
 * name of its PendingExperimentType with an int value, which is 1 when no variation is given.
 * TryApplyPendingExperimentsVariants walks every enum member and applies each one that has a
 * stored key to the matching experiment singleton. It deletes the key of each handled case so that
 * case is applied once, and returns whether anything was applied. Only the fuel case raises
 * OnPendingExperimentApplied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PendingExperimentVariants
{
	/// <summary>
	/// Starts as an empty delegate so it can be invoked without a null check.
	/// </summary>
	public static Action<PendingExperimentType> OnPendingExperimentApplied = delegate
	{
	};

	public static void AddPendingExperiment(PendingExperimentType exp, int variation)
	{
		Debug.Log("Added pending experiment  " + exp.ToString() + "   " + variation);
		// Keyed by the enum name, so a second call for the same experiment overwrites the pending
		// value.
		PlayerPrefs.SetInt(exp.ToString(), variation);
	}

	public static void AddPendingExperiment(PendingExperimentType exp)
	{
		Debug.Log("Added pending experiment  " + exp.ToString());
		PlayerPrefs.SetInt(exp.ToString(), 1);
	}

	public static bool TryApplyPendingExperimentsVariants()
	{
		IEnumerable<PendingExperimentType> enumerable = Enum.GetValues(typeof(PendingExperimentType)).Cast<PendingExperimentType>();
		bool result = false;
		foreach (PendingExperimentType item in enumerable)
		{
			if (PlayerPrefs.HasKey(item.ToString()))
			{
				int @int = PlayerPrefs.GetInt(item.ToString());
				switch (item)
				{
				// Members without a case keep their key, so they are logged again on every call.
				default:
					Debug.LogError("Add this item to case section!");
					break;
				// The combo and difficulty experiments exclude each other: applying one resets the
				// other's variation and flips both "had" flags.
				case PendingExperimentType.ComboExperiment:
				{
					LevelsComboExperimentValue parsedEnumOrDefault = ComboLevelsExperiment.GetParsedEnumOrDefault(@int);
					Singleton<ComboLevelsExperiment>.Instance.Variation = parsedEnumOrDefault;
					Singleton<LevelsExperiments>.Instance.Variation = LevelsExperimentValue.Auto;
					PlayerPrefs.DeleteKey(item.ToString());
					Singleton<PrefsDataFacade>.Instance.SetHadLevelsComboVariant(true);
					Singleton<PrefsDataFacade>.Instance.SetHadDifficultyExp(false);
					Debug.Log("Applied    " + item.ToString() + parsedEnumOrDefault);
					result = true;
					break;
				}
				case PendingExperimentType.DifficultyExperiment:
				{
					LevelsExperimentValue parsedEnumOrDefault2 = LevelsExperiments.GetParsedEnumOrDefault(@int);
					Singleton<LevelsExperiments>.Instance.Variation = parsedEnumOrDefault2;
					Singleton<ComboLevelsExperiment>.Instance.Variation = LevelsComboExperimentValue.NotApplicable;
					Singleton<PrefsDataFacade>.Instance.SetHadLevelsComboVariant(false);
					Singleton<PrefsDataFacade>.Instance.SetHadDifficultyExp(true);
					Debug.Log("Applied    " + item.ToString() + parsedEnumOrDefault2);
					PlayerPrefs.DeleteKey(item.ToString());
					result = true;
					break;
				}
				// The stored value is not read here; RefreshVariant decides the fuel variant.
				case PendingExperimentType.PendingFuelExperiment:
					Singleton<FuelExperiments>.Instance.RefreshVariant();
					Debug.Log("Applied    " + item.ToString());
					PlayerPrefs.DeleteKey(item.ToString());
					result = true;
					OnPendingExperimentApplied(PendingExperimentType.PendingFuelExperiment);
					break;
				}
			}
		}
		return result;
	}
}
