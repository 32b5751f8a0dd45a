/*
 * Returns one of two serialized height offsets, depending on whether the fuel experiment is on.
 */
using UnityEngine;

public class GridHeightOffsetProvider : MonoBehaviour
{

    [SerializeField]
    float noFuelModeOffset = 2;

    [SerializeField]
    float fuelModeOffset = 0.3f;
    public float GetOffset()
    {
        return FuelExperiments.IsOn ? fuelModeOffset : noFuelModeOffset;
    }
}
