/*
 * Each frame, shows the current bundle's solved/total progress, its fuel cost, its difficulty and
 * its background colour. When the fuel cost is zero, the cost block is hidden and the difficulty
 * block is moved by difficultyOffset into its place. Show reveals the panel only while the fuel
 * experiment is on, and Hide always hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_GalleryBundleStats : MonoBehaviour {

	[SerializeField]
	Text progressText;

	[SerializeField]
	Text costText;

	[SerializeField]
	GameObject costHolder;

	[SerializeField]
	Transform difficultyHolder;

	[SerializeField]
	float difficultyOffset;

	[SerializeField]
	Image bgImage;

	[SerializeField]
	GUI_BundleDifficulty gui_bundleDifficulty;

	[SerializeField]
	GameObject holder;

	float startDifficultyPos;

	void Awake() {
		startDifficultyPos = difficultyHolder.localPosition.y;
	}

	void Update() {
		Refresh();
	}

	public void Show() {
		if (FuelExperiments.IsOn) {
			holder.SetActive(true);
		}
	}

	public void Hide() {
		holder.SetActive(false);
	}

	void Refresh() {
		BundleInfo info = DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleInfo();
		BundleColorsInfo color = DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors();

		BundleLevelsInfo levelsInfo = info.LevelsInfo;
		// Adds one to the highest stored level index to get a count; for example, a highest index
		// of 4 with 12 levels reads "5/12".
		int solvedCount = PrefsDataFacade.Instance.GetHighestLevelInBundle(LevelSelector.CurrentPackID, LevelSelector.CurrentBundleID) + 1;
		int totalLevels = DBs.BundlePackInfosDB.BundlePackInfos[LevelSelector.CurrentPackID].BundleInfos[LevelSelector.CurrentBundleID].LevelsInfo.Levels.Count;
		progressText.text = solvedCount.ToString() + "/" + totalLevels.ToString();

		costText.text = levelsInfo.FuelCost.ToString();
		gui_bundleDifficulty.Init(levelsInfo);

		bgImage.color = color.GalleryUpperPartColor;

		bool fuelCostZero = levelsInfo.FuelCost == 0;
		costHolder.SetActive(!fuelCostZero);
		// Places the block relative to the Y captured in Awake, so the shift is not applied again
		// on each frame.
		difficultyHolder.localPosition = difficultyHolder.localPosition.ChangeY(fuelCostZero ? startDifficultyPos + difficultyOffset : startDifficultyPos);
	}
}
