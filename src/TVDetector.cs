/*
 * On start, listens for TVAppController's device-type event and requests a check; the one-shot
 * handler then sets WasChecked and passes the TV result to OnTVCheck.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


public class TVDetector : MonoBehaviour {
	
	[SerializeField] bool simulateTVInEditor = false;



	void Start() {
		TVAppController.DeviceTypeChecked += OnDeviceTypeChecked;
		
		WasChecked = false;

		TVAppController.Instance.CheckForATVDevice();

	}
	
	private void OnDeviceTypeChecked() {
		TVAppController.DeviceTypeChecked -= OnDeviceTypeChecked;
		

        WasChecked = true;
		OnTVCheck (TVAppController.Instance.IsRuningOnTVDevice);
    }
	
	
	/// <summary>
	/// The empty default lets it be invoked without a null check.
	/// </summary>
	public static Action<bool> OnTVCheck = ( a ) => { };
	public static bool WasChecked { get; private set; }
	
}
