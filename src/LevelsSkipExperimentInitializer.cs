/*
 * Decides whether the levels-skip experiment is enabled for this device, but only when PlayerPrefs
 * has no IS_LEVELS_SKIP_EXP_ENABLE key yet.
 */
using System;
using UnityEngine;

public class LevelsSkipExperimentInitializer : Singleton<LevelsSkipExperimentInitializer>
{
    protected override void Awakened()
    {
        base.Awakened();

        if (!PlayerPrefs.HasKey("IS_LEVELS_SKIP_EXP_ENABLE"))
        {
            // The Auto variation always enables it. Otherwise LevelsSkipProbability is a percent
            // chance: 30 enables it for the Range(0,100) results 0–29.
            if (Singleton<LevelsExperiments>.Instance.Variation == LevelsExperimentValue.Auto)
                DeviceStoredData.IsLevelsSkipExpEnable = true;
            else
                DeviceStoredData.IsLevelsSkipExpEnable = UnityEngine.Random.Range(0, 100) < GTMParameters.LevelsSkipProbability;
        }
    }
}
