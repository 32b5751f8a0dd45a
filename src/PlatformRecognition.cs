/*
 * Classifies the platform by screen shape: portrait counts as mobile, anything else as TV. The
 * device-family flags are fixed constants, so every device is treated as Android, never Apple or
 * editor.
 */
using UnityEngine;

public class PlatformRecognition {
	public static bool IsMobile {
		get {
			return Screen.height > Screen.width;
		}
	}

	public static bool IsTV {
		get {
			return !IsMobile;
		}
	}

	public static bool IsAppleDevice {
		get {
			return false;
		}
	}

	public static bool IsAndroidDevice {
		get {
			return true;
		}
	}

	public static bool IsAndroidTV {
		get {
			return IsTV && IsAndroidDevice;
		}
	}

	public static bool IsAppleTV {
		get {
			return false;
		}
	}

	public static bool IsAndroidMobile {
		get {
			return IsMobile && IsAndroidDevice;
		}
	}

	public static bool IsIOSMobile {
		get {
			return false;
		}
	}

	public static bool IsEditor {
		get { return false; }
	}
}
