/*
 * Sets the camera's orthographic size once, in Awake: ratio1_2 when CommonMethods.Is2_1Ratio
 * returns true, and otherRatio otherwise.
 */
using UnityEngine;

public class CameraSizeRatioAdjuter : MonoBehaviour
{
    [SerializeField] private float ratio1_2;
    [SerializeField] private float otherRatio;
    [SerializeField] private Camera targetCamera;

    private void Awake()
    {
        if (CommonMethods.Is2_1Ratio())
        {
            targetCamera.orthographicSize = ratio1_2;
        }
        else
        {
            targetCamera.orthographicSize = otherRatio;
        }
    }
}
