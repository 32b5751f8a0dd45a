/*
 * Reports haptic feedback as unsupported; the property always returns false.
 */
using UnityEngine;

public class HapticSupport {
	public static bool Supported { get { return false;}} 
}
