/*
 * Supplies the restart button color from the current bundle pack's color set.
 */
using UnityEngine;

public class RestartButtonColor : ButtonDynamicColor {
	protected override Color SelectedColor {
		get {
			return DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors().RestartButtonColor;
		}
	}
}
