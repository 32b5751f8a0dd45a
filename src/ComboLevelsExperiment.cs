/*
 * Assigns and remembers which LevelsComboExperimentValue variant the player belongs to. In
 * Awakened, a player with a recorded difficulty experiment is marked NotApplicable. Otherwise a
 * stored variant is reused, or, when none is set, one is drawn by weight from
 * GTMParameters.ComboLevelsVariantsAvailable and stored. The stored value lives in PrefsDataFacade
 * behind CloudVariation and is copied into cashedVariation, which Variation returns without
 * reading prefs again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ComboLevelsExperiment : Singleton<ComboLevelsExperiment>
{
    LevelsComboExperimentValue cashedVariation;

    public LevelsComboExperimentValue Variation
    {
        get { return cashedVariation; }
        set
        {
            // Writes the value to prefs and then reads it back, so the cache holds whatever the
            // facade returns rather than the raw argument.
            CloudVariation = value;
            cashedVariation = CloudVariation;
        }
    }

    private LevelsComboExperimentValue CloudVariation
    {
        get { return PrefsDataFacade.Instance.GetLevelsComboExperimentVariant(); }
        set { PrefsDataFacade.Instance.SetLevelsComboExperimentVariant(value); }
    }

    protected override void Awakened()
    {
        // The difficulty-experiment check runs first, so those players never get a random draw,
        // even if a variant was stored earlier.
        if (PrefsDataFacade.Instance.GetHadDifficultyExp())
        {
            CloudVariation = LevelsComboExperimentValue.NotApplicable;
            cashedVariation = LevelsComboExperimentValue.NotApplicable;
            // The had-variant flag is false only in this branch; both other branches set it to
            // true.
            PrefsDataFacade.Instance.SetHadLevelsComboVariant(false);
            return;
        }
        
        if (CloudVariation == LevelsComboExperimentValue.NotSet)
        {
            LevelsComboExperimentValue randomVariation = GetRandomVariation(GTMParameters.ComboLevelsVariantsAvailable);
            CloudVariation = randomVariation;
            cashedVariation = randomVariation;
            PrefsDataFacade.Instance.SetHadLevelsComboVariant(true);
        }
        else
        {
            cashedVariation = CloudVariation;
            PrefsDataFacade.Instance.SetHadLevelsComboVariant(true);
        }
    }

    private LevelsComboExperimentValue GetRandomVariation(string weightsText)
    {
        // Null or empty weights text, and any exception thrown while parsing or drawing, falls
        // back to NumberOfLevelsInBundle_45.
        if (weightsText == null || weightsText.Length == 0)
        {
            return LevelsComboExperimentValue.NumberOfLevelsInBundle_45;
        }
        try
        {
            List<ObjectWithProbability<LevelsComboExperimentValue>> expData = GetParsedExperimentData(weightsText);
            LevelsComboExperimentValue result = expData.RandomWithProbability();
            return result;
        }
        catch (Exception)
        {
            return LevelsComboExperimentValue.NumberOfLevelsInBundle_45;
        }
    }

    private List<ObjectWithProbability<LevelsComboExperimentValue>> GetParsedExperimentData(string text)
    {
        // Expects entries of the form Name-Weight separated by ';'. For example,
        // "NumberOfLevelsInBundle_45-100;" loses its trailing ';' here, giving one entry whose
        // name is NumberOfLevelsInBundle_45 and whose weight is 100.
        text = text.TrimEnd(new[] { ';' });
        string[] entries = text.Split(new[] { ';' });
        var result = new List<ObjectWithProbability<LevelsComboExperimentValue>>();
        foreach (var entry in entries)
        {
            string[] entryData = entry.Split(new[] { '-' });
            // A bad entry, such as an unknown name or a missing or non-integer weight, is logged
            // and skipped; the remaining entries still count.
            try
            {
                var entryParsed = new ObjectWithProbability<LevelsComboExperimentValue>(
                    GetParsed(entryData[0]), int.Parse(entryData[1]));
                result.Add(entryParsed);
            }
            catch (Exception)
            {
                Debug.LogError("something gone wrong");
            }

        }

        // If every entry failed, a single 45-levels entry at weight 100 is added so the draw
        // always has a candidate.
        if (result.Count == 0)
        {
            result.Add(new ObjectWithProbability<LevelsComboExperimentValue>(
                LevelsComboExperimentValue.NumberOfLevelsInBundle_45, 100.0f));
        }

        return result;
    }

    public static LevelsComboExperimentValue GetParsedEnumOrDefault(int toParse)
    {
        var result = LevelsComboExperimentValue.NotSet;

        // Numbers below the enum's member count are cast directly, and anything else maps to
        // NumberOfLevelsInBundle_45. Negative numbers also pass this check and are cast as they
        // are.
        if (toParse < Enum.GetValues(typeof(LevelsComboExperimentValue)).Length)
        {
            result = (LevelsComboExperimentValue) toParse;
        }
        else
        {
            result = LevelsComboExperimentValue.NumberOfLevelsInBundle_45;
        }
        return result;
    }

    private LevelsComboExperimentValue GetParsed(string enumAsString)
    {
        // Enum.Parse is case-sensitive and throws on unknown names; GetParsedExperimentData
        // catches that and drops the entry.
        return (LevelsComboExperimentValue) Enum.Parse(typeof(LevelsComboExperimentValue), enumAsString);
    }
}
