/*
 * Holds one shared, writable static height value for the banner camera.
 */
using UnityEngine;

public class GlobalParameters : MonoBehaviour {
	public static float BANNER_CAMERA_HEIGHT = 0.92f;
}
