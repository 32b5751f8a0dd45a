/*
 * Tints the attached sprite or image with the painting background colour from the common settings.
 */
using UnityEngine;

public class BGColor : ButtonDynamicColor
{
	protected override Color SelectedColor
	{
		get
		{
			return DBs.CommonSettingsDB.PaintingBgColor;
		}
	}
}
