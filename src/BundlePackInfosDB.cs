/*
 * Root asset listing the bundle packs; under LessFreeContent it hides packs by their stored name.
 * ExistLevel walks the filtered pack, bundle and level lists in turn, and GetBundleInfo checks it
 * before indexing. The two sequence methods reorder the first pack's bundles by clamped
 * difficulty, working on an unfiltered copy and writing the result back through the BundleInfos
 * setter, which replaces that pack's serialized list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BundlePackInfosDB : ScriptableObject
{
    public const bool ALL_UNLOCKED = false;

    #region Fields
    [SerializeField]
    private bool updateBgInRuntime;

    [SerializeField]
    List<BundlePackInfo> bundlePackInfos;
    #endregion

    #region Properties
    public List<BundlePackInfo> BundlePackInfos
    {
        get
        {
            // Copy so the experiment's removals leave the serialized list intact.
            List<BundlePackInfo> result = new List<BundlePackInfo>(bundlePackInfos);
            if(Singleton<ComboLevelsExperiment>.Instance.Variation == LevelsComboExperimentValue.LessFreeContent)
            {
                var removedBundles = DBs.ComboLevelsExperimentDB.RemovedPacksInLessFreeContentExp;
                if(removedBundles != null)
                {
                    foreach(var bundleName in removedBundles)
                    {
                        // Compares RealName, the stored unlocalized name, case-insensitively,
                        // unlike the bundle filter, which compares localized names.
                        result.RemoveAll(x => x.RealName.ToUpper() == bundleName.ToUpper());
                    }
                }
            }
            return result;
        }
    }

    public List<BundlePackInfo> RealBundlePackInfos
    {
        get { return bundlePackInfos; }
    }

    public bool UpdateBgInRuntime
    {
        // Outside debug builds this is false whatever the asset holds.
        get { return UnityEngine.Debug.isDebugBuild && updateBgInRuntime; }
    }
    #endregion

    #region Public methods
    public BundlePackInfo GetCurrentBundlePackInfo()
    {
        return BundlePackInfos[LevelSelector.CurrentPackID];
    }

    /// <summary>
    /// Only upper bounds are checked, each against the filtered or truncated list, e.g. a bundle
    /// with 30 stored levels under the 27-level variant reports levelID 28 as missing.
    /// </summary>
    public bool ExistLevel(int packID, int bundleID, int levelID)
    {
        List<BundlePackInfo> packInfos = BundlePackInfos;
        if (packInfos.Count > packID)
        {
            BundlePackInfo bundlePackInfo = packInfos[packID];
            if (bundlePackInfo.BundleInfos.Count > bundleID)
            {
                BundleInfo bundleInfo = bundlePackInfo.BundleInfos[bundleID];
                if (bundleInfo.LevelsInfo.Levels.Count > levelID)
                    return true;
            }
        }
        return false;
    }

    public BundleInfo GetBundleInfo(int packID, int bundleID, int levelID)
    {
        // Throws a plain Exception naming all three IDs when any of them is past its list.
        if (ExistLevel(packID, bundleID, levelID))
            return BundlePackInfos[packID].BundleInfos[bundleID];
        else
            throw new Exception("Level :" + packID + " " + bundleID + " " + levelID + "    not exist!");
    }

    public void SetEasyMediumHardSequence()
    {
        // The cycle starts at difficulty 1, right after the fixed first bundle.
        int currentDifficulty = 1;
        // A copy of the unfiltered list, so removals here leave the pack untouched until the setter
        // below writes the new order, and bundles hidden by the experiment keep their place in it.
        List<BundleInfo> firstPackInfos = new List<BundleInfo>(BundlePackInfos[0].RealBundleInfos);
        List<BundleInfo> sortByDifficulty = new List<BundleInfo>();
        // Pierwszy - łatwy ! 
        sortByDifficulty.Add(firstPackInfos[0]);
        // An empty first pack makes the index above throw before the loop runs.
        firstPackInfos.RemoveAt(0);

        // Cycles difficulty 1 to 4 and takes one matching bundle per step, giving an easy, medium,
        // hard, expert rotation while bundles remain. Difficulties outside 1 to 4 count as the
        // nearest end.
        while (firstPackInfos.Count> 0)
        {
            // Trace: remaining difficulties 3, 1, 1, 2 are taken at steps 1, 2, 3, then 4 finds
            // none, then 1, giving 1, 2, 3, 1; each full cycle takes at least one bundle, so the
            // loop ends.
            BundleInfo current = firstPackInfos.FirstOrDefault(x => Mathf.Clamp(x.LevelsInfo.Difficulty, 1, 4) == currentDifficulty);
            if (current != null)
            {
                sortByDifficulty.Add(current);
                firstPackInfos.Remove(current);
            }
            currentDifficulty++;
            if (currentDifficulty > 4)
            {
                currentDifficulty = 1;
            }

            
        }
        // Goes through the setter, which replaces the pack's serialized list with the new order.
        BundlePackInfos[0].BundleInfos = sortByDifficulty;
    }

    /// <summary>
    /// Groups the first pack's bundles in ascending clamped difficulty, taking every bundle at one
    /// level, in list order, before moving up; the first bundle stays first.
    /// </summary>
    public void SetEasyEasyMediumMediumSequence()
    {
        int currentDifficulty = 1;
        List<BundleInfo> firstPackInfos = new List<BundleInfo>(BundlePackInfos[0].RealBundleInfos);
        List<BundleInfo> sortByDifficulty = new List<BundleInfo>();
        // Pierwszy - łatwy ! 
        sortByDifficulty.Add(firstPackInfos[0]);
        firstPackInfos.RemoveAt(0);

        // Difficulty rises only when no bundle is left at the current level; clamped values never
        // exceed 4, so all bundles are taken by then, e.g. 2, 1, 3, 1 becomes 1, 1, 2, 3.
        while (firstPackInfos.Count > 0)
        {
            BundleInfo current = firstPackInfos.FirstOrDefault(x => Mathf.Clamp(x.LevelsInfo.Difficulty, 1, 4) == currentDifficulty);
            if (current != null)
            {
                sortByDifficulty.Add(current);
                firstPackInfos.Remove(current);
            }
            else
            {
                currentDifficulty++;
            }
            
        
        }
        BundlePackInfos[0].BundleInfos = sortByDifficulty;
    }
    #endregion
}
