/*
 * Shifts this object by a fixed offset from its starting local position while the fuel experiment
 * is on, and returns it to that position otherwise.
 */
using UnityEngine;

public class FuelModeOffsetApplier : MonoBehaviour
{
    [SerializeField]
    private Vector3 fuelModeOffset;

    private Vector3 originalPosition;

    private void Awake()
    {
        // The base position is captured once, so repeated refreshes never add the offset twice.
        originalPosition = transform.localPosition;
        Refresh(PendingExperimentType.PendingFuelExperiment);
        PendingExperimentVariants.OnPendingExperimentApplied += Refresh;
    }

    private void OnEnable()
    {
        Refresh(PendingExperimentType.PendingFuelExperiment);
    }

    private void OnDestroy()
    {
        PendingExperimentVariants.OnPendingExperimentApplied -= Refresh;
    }

    /// <summary>
    /// The experiment type is ignored, so any applied experiment triggers a recheck.
    /// </summary>
    private void Refresh(PendingExperimentType exp)
    {
        if (FuelExperiments.IsOn)
            transform.localPosition = originalPosition + fuelModeOffset;
        else
            transform.localPosition = originalPosition;
    }
}
