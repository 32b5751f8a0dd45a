/*
 * Supplies the picture frame color from the current bundle pack's color set.
 */
using UnityEngine;

public class PictureFrameColor : ButtonDynamicColor {
	protected override Color SelectedColor {
		get {
			return DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors().PictureFrameColor;
		}
	}
}
