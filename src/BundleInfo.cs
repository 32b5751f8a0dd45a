/*
 * Describes one bundle: id, localized name, lock flag, colours asset and several alternative level
 * sets. LevelsInfo picks one set by turning the current LevelsExperiments variation into an index,
 * so the same bundle can hand out different levels depending on the running experiment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BundleInfo
{
    #region Fields
    [SerializeField]
    private int id;

    [SerializeField]
    private string name;

    [SerializeField]
    private bool isLockable;

    [SerializeField]
    private BundleColorsInfo colorsInfo;

    [SerializeField]
    List<BundleLevelsInfo> levelsInfos;
    #endregion

    #region Properties
    public int ID
    {
        get { return id; }
    }

    public string Name
    {
        get
        {
            // Passes the stored name through LocHelper.GetString, so code that compares Name, such
            // as BundlePackInfo's filter, sees the LocHelper result rather than the raw key.
            return LocHelper.GetString(name);
        }
    }

    public bool IsLockable
    {
        get { return isLockable; }
    }

    public BundleColorsInfo ColorsInfo
    {
        get { return colorsInfo; }
    }

    public BundleLevelsInfo LevelsInfo
    {
        get
        {
            return levelsInfos[GetLevelsVariant()];
        }
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Auto uses the experiment's own AutoLevelsVariation; the fixed values map Easy to Expert2
    /// onto 0 to 4.
    /// </summary>
    int GetLevelsVariant()
    {
        int variation = 0;
        if (Singleton<LevelsExperiments>.Instance.Variation == LevelsExperimentValue.Auto)
        {
            variation = Singleton<LevelsExperiments>.Instance.AutoLevelsVariation;
        }
        else
        {
            switch (Singleton<LevelsExperiments>.Instance.Variation)
            {
                case LevelsExperimentValue.Easy:
                    variation = 0;
                    break;
                case LevelsExperimentValue.Medium:
                    variation = 1;
                    break;
                case LevelsExperimentValue.Hard:
                    variation = 2;
                    break;
                case LevelsExperimentValue.Expert1:
                    variation = 3;
                    break;
                case LevelsExperimentValue.Expert2:
                    variation = 4;
                    break;
                default:
                    // Any other value falls back to index 1 and logs a message.
                    variation = 1;
                    Debug.Log("something gone wrong");
                    break;
            }
        }
        // Keeps the index inside the list, e.g. Expert2 (4) with three level sets gives 2; an
        // empty list gives -1, and the indexer in LevelsInfo then throws.
        return Mathf.Clamp(variation, 0, levelsInfos.Count - 1);
    }
    #endregion
}
