/*
 * Uses the current bundle's undo button color as the button's selected color.
 */
using UnityEngine;

public class UndoButtonColor : ButtonDynamicColor
{
	protected override Color SelectedColor => DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors().UndoButtonColor;
}
