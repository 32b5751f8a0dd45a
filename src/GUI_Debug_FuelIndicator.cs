/*
 * Debug component: when the resetTime inspector flag is ticked, it clears the flag and sets a
 * recharge time eight minutes from now in UTC.
 */
using System;
using UnityEngine;

public class GUI_Debug_FuelIndicator : MonoBehaviour
{
    [SerializeField] private int currentFuel;
    [SerializeField] private int maxFuel;
    [SerializeField] private bool resetTime;

    private DateTime timeToRecharge = DateTime.UtcNow + new System.TimeSpan(0, 0, 8, 0, 0);

    void Update () {
        var controller = GetComponent<GUI_FuelIndicator>();
        if (resetTime) {
            resetTime = false;
            timeToRecharge = DateTime.UtcNow + new System.TimeSpan(0, 0, 8, 0, 0);
        }
	}
}
