/*
 * Tints the attached sprite or image with the current bundle's canvas colour.
 */
using UnityEngine;

public class CanvasColor : ButtonDynamicColor
{
	protected override Color SelectedColor
	{
		get
		{
			return DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors().CanvasColor;
		}
	}
}
