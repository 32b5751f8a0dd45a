/*
 * Shows the current levels variation and auto-levels variation in two UI texts, refreshed every
 * frame from the LevelsExperiments singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsVariationDebug : MonoBehaviour
{
    [SerializeField] private Text variation;
    [SerializeField] private Text autoLevelsVariation;

    private void Update() {
        variation.text = Singleton<LevelsExperiments>.Instance.Variation.ToString();
        autoLevelsVariation.text = Singleton<LevelsExperiments>.Instance.AutoLevelsVariation.ToString();
    }
}
