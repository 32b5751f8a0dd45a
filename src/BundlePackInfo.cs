/*
 * Describes a pack of bundles with its id, name, premium flag and price, and IAP product. Under
 * the LessFreeContent experiment, BundleInfos hides bundles whose names appear in
 * ComboLevelsExperimentDB, and pack 0 takes its name from a fixed key and its bundle colours and
 * names from the second pack in BundlePackInfosDB's unfiltered list. Lookups by
 * LevelSelector.CurrentBundleID index the filtered list, and the colour and name lookups fall back
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BundlePackInfo
{
    #region Fields
    [SerializeField]
    private int id;

    [SerializeField]
    private string name;

    [SerializeField]
    private bool isPremium;

    [SerializeField]
    private float premiumPrice;

    [SerializeField]
    private IAPProduct iapProduct;

    [SerializeField]
    List<BundleInfo> bundleInfos;
    #endregion

    #region Properties
    /// <summary>
    /// Copies every field; bundleInfos becomes a new list holding the same BundleInfo objects, so
    /// reordering the copy leaves the source list alone while the bundles themselves are shared.
    /// </summary>
    public BundlePackInfo(BundlePackInfo other)
    {
        id = other.id;
        name = other.name;
        isPremium = other.isPremium;
        premiumPrice = other.premiumPrice;
        iapProduct = other.iapProduct;
        bundleInfos = new List<BundleInfo>(other.bundleInfos);
    }

    public int ID
    {
        get { return id; }
    }

    public string RealName
    {
        get { return name; }
    }

    public bool IsPremium
    {
        get { return isPremium;}
    }

    public float PremiumPrice
    {
        get { return premiumPrice; }
    }

    public IAPProduct IapProduct
    {
        get { return iapProduct; }
    }

    public string Name
    {
        get
        {
            // Pack 0 shows a fixed localization key in this experiment instead of its own name.
            if(Singleton<ComboLevelsExperiment>.Instance.Variation == LevelsComboExperimentValue.LessFreeContent && id == 0)
            {
                return LocHelper.GetString("BUNDLE_PACK_FRUIS");
            }
            return LocHelper.GetString(name);
        }
    }

    public List<BundleInfo> BundleInfos
    {
        get
        {
            // Works on a copy so the removals below never touch the serialized list.
            List<BundleInfo> result = new List<BundleInfo>(bundleInfos);
            if (Singleton<ComboLevelsExperiment>.Instance.Variation == LevelsComboExperimentValue.LessFreeContent)
            {
                var removedBundles = DBs.ComboLevelsExperimentDB.RemovedBundlesInLessFreeContentExp;
                if (removedBundles != null)
                {
                    foreach (var bundleName in removedBundles)
                    {
                        // Matches case-insensitively by upper-casing both sides, against Name,
                        // which is the LocHelper result, so the listed names must match that text.
                        result.RemoveAll(x => x.Name.ToUpper() == bundleName.ToUpper());
                    }
                }
            }
            return result;
        }

        set
        {
            // Replaces the serialized list itself; the getter still filters what it returns.
            bundleInfos = value;
        }
    }

    /// <summary>
    /// The unfiltered serialized list.
    /// </summary>
    public List<BundleInfo> RealBundleInfos
    {
        get { return bundleInfos; }
    }
    #endregion

    #region Public methods
    public BundleInfo GetCurrentBundleInfo()
    {
        // The bundle ID counts positions in the filtered list, so hidden bundles shift later
        // indices.
        return BundleInfos[LevelSelector.CurrentBundleID];
    }

    public BundleColorsInfo GetCurrentBundleColors()
    {
        return GetBundleColors(LevelSelector.CurrentBundleID);
    }

    public BundleColorsInfo GetBundleColors(int bundleID)
    {
        try
        {
            // Pack 0 borrows colours from entry 1 of the unfiltered pack list, indexed through
            // that pack's filtered BundleInfos.
            if(Singleton<ComboLevelsExperiment>.Instance.Variation == LevelsComboExperimentValue.LessFreeContent && ID == 0)
            {
                return DBs.BundlePackInfosDB.RealBundlePackInfos[1].BundleInfos[bundleID].ColorsInfo;
            }
            return BundleInfos[bundleID].ColorsInfo;
        }
        catch (Exception)
        {
            // Any exception, such as an out-of-range bundle ID, falls back to the first bundle's
            // colours; with an empty list this line throws too.
            return BundleInfos[0].ColorsInfo;
        }
        
    }

    public string GetCurrentBundleName()
    {
        return GetBundleName(LevelSelector.CurrentBundleID);
    }

    public string GetBundleName(int bundleID)
    {
        try
        {
            if (Singleton<ComboLevelsExperiment>.Instance.Variation == LevelsComboExperimentValue.LessFreeContent && ID == 0)
            {
                return DBs.BundlePackInfosDB.RealBundlePackInfos[1].BundleInfos[bundleID].Name;
            }
            return BundleInfos[bundleID].Name;
        }
        catch (Exception)
        {
            // A failed lookup yields a placeholder such as "Unknown 7" rather than throwing.
            return "Unknown " + bundleID;
        }
        
    }
    #endregion
}
