/*
 * Supplies the gallery upper-part color from the current bundle pack's color set.
 */
using UnityEngine;

public class LevelSelectorUpperPartColor : ButtonDynamicColor {
	protected override Color SelectedColor {
		get {
			return DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors().GalleryUpperPartColor;
		}
	}
}
