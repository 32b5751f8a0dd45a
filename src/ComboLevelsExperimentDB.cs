/*
 * Holds the pack and bundle name lists that BundlePackInfosDB and BundlePackInfo hide while the
 * LessFreeContent experiment runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class ComboLevelsExperimentDB : ScriptableObject
{
    [SerializeField]
    private List<string> removedPacksInLessFreeContentExp;

    [SerializeField]
    private List<string> removedBundlesInLessFreeContentExp;

    public List<string> RemovedPacksInLessFreeContentExp
    {
        // Each read builds a fresh copy, so callers cannot alter the asset's list; a null field
        // makes the List constructor throw.
        get { return new List<string>(removedPacksInLessFreeContentExp); }
    }

    public List<string> RemovedBundlesInLessFreeContentExp
    {
        get { return new List<string>(removedBundlesInLessFreeContentExp); }
    }
}
