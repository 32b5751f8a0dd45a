/*
 * Writes a fixed message to the Unity console whenever this component is disabled.
 */
using UnityEngine;

public class DisableTracker : MonoBehaviour 
{
    private void OnDisable() {
        Debug.Log("Disabled");
    }
}
