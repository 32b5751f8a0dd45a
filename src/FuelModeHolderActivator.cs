/*
 * Keeps this object active only while the fuel experiment is on. The subscription is made in Awake
 * rather than OnEnable, so an applied fuel experiment can switch the object back on even while it
 * is inactive.
 */
using UnityEngine;

public class FuelModeHolderActivator : MonoBehaviour
{
    private void Awake()
    {
        gameObject.SetActive(FuelExperiments.IsOn);
        PendingExperimentVariants.OnPendingExperimentApplied += Refresh;
    }

    private void OnEnable()
    {
        gameObject.SetActive(FuelExperiments.IsOn);
    }

    private void OnDestroy()
    {
        PendingExperimentVariants.OnPendingExperimentApplied -= Refresh;
    }

    private void Refresh(PendingExperimentType exp)
    {
        if(exp == PendingExperimentType.PendingFuelExperiment)
            gameObject.SetActive(FuelExperiments.IsOn);
    }
}
