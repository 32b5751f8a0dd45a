/*
 * Tints the attached sprite or image with the current bundle's gallery back-arrow background
 * colour.
 */
using UnityEngine;

public class BackArrowGalleryBGColor : ButtonDynamicColor
{
	protected override Color SelectedColor
	{
		get
		{
			return DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors().BackArrowInGalleryBGColor;
		}
	}
}
