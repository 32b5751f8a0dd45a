/*
 * Holds inspector-editable sample values for one bundle item: name, colour palette, progress-bar
 * colour, completed and total level counts, and lock and premium flags. It runs in edit mode as
 * well as play mode.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class BundleVisualItemVariantAdjuster_DebugPanel : MonoBehaviour
{
	[Header("DEBUG")]
	public bool working;
	public string bundleName = "CANDY";
	public List<Color> colorPalette = new List<Color> { Color.blue, Color.red };
	public Color progressBarColor = Color.blue;
	public int levelsCompleted = 25;
	public int totalLevels = 60;
	public bool isLockable, isUnlocked;
	public bool isPremium, isBoughtPremium;
	
	
	private void Update()
	{
	}
}
