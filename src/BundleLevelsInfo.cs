/*
 * Holds the level strings for one difficulty variant of a bundle, together with its fuel cost,
 * difficulty and generation settings. Levels can be replaced wholesale, appended to or edited one
 * by one. Reading Levels returns the first 36 or 27 entries under the matching
 * ComboLevelsExperiment variation and the whole stored list otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// Plain serializable values kept inline in the levels asset and exposed through GeneratorSetting.
/// </summary>
[Serializable]
public class BundleGenerationSettings
{
    [Header("Size")]
    public int X;
    public int Y;

    [Space]
    public int pathLenght;

    public LevelUsability minUsability;
    public LevelUsability maxUsability;

    public float forwardChance;
    public float distanceToNextField;

    public int maxTries;
}

public class BundleLevelsInfo : ScriptableObject
{
    #region Fields
    [SerializeField]
    int fuelCost;

    [SerializeField]
    List<string> levels;
    

    /// <summary>
    /// BundlePackInfosDB clamps this to 1-4 when it reorders bundles, so values outside that range
    /// sort as 1 or 4.
    /// </summary>
    [SerializeField]
    int difficulty = 1;

    [SerializeField]
    BundleGenerationSettings generatorSettings;
    #endregion

    #region Properties
    public BundleGenerationSettings GeneratorSetting
    {
        get { return generatorSettings; }
        set { generatorSettings = value; }
    }

    public int Difficulty
    {
        get { return difficulty; }
    }

    public int FuelCost
    {
        get { return fuelCost; }
    }
    #endregion

    #region Public methods
    public void SetGeneratedLevels(List<string> generatedLevels)
    {
        // Stores the caller's list reference, not a copy, so later edits to that list show up
        // here.
        levels = generatedLevels;
    }

    public void AddLevels(List<string> generatedLevels)
    {
        // Creating the list first lets levels be appended to an asset that has none stored yet.
        if (levels == null)
        {
            levels = new List<string>();
        }
        levels.AddRange(generatedLevels);
    }

    public void SetLevel(int index, string level)
    {
        // The index must already exist; the List indexer throws otherwise.
        levels[index] = level;
    }

    /// <summary>
    /// Sprawdza czy w ramach trwającego eksperymentu ilości leveli nie musi być zmienona.
    /// </summary>
    public List<string> Levels
    {
        get
        {
            switch (Singleton<ComboLevelsExperiment>.Instance.Variation)
            {
                case LevelsComboExperimentValue.NumberOfLevelsInBundle_36:
                    // GetRange returns a new list of min(36, Count) entries, e.g. 20 stored levels
                    // give a copy of all 20; the other cases return the stored list itself, so
                    // edits through it change the asset.
                    return levels.GetRange(0, Mathf.Clamp(36, 0, levels.Count));
                case LevelsComboExperimentValue.NumberOfLevelsInBundle_27:
                    return levels.GetRange(0, Mathf.Clamp(27, 0, levels.Count));
                case LevelsComboExperimentValue.NotSet:
                case LevelsComboExperimentValue.NumberOfLevelsInBundle_45:
                case LevelsComboExperimentValue.LessFreeContent:
                case LevelsComboExperimentValue.NotApplicable:
                    return levels;
                default:
                    // Debug.Break pauses the editor, then the error is logged and the full list is
                    // still returned.
                    Debug.Break();
                    Debug.LogError("Not supported ! ");
                    return levels;
            }
        }
    }
    #endregion
}
