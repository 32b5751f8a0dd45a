/*
 * Converts between a bundle's stored BundleGenerationSettings and an editable ProgressionEntry,
 * and picks the best level from several generated tries. SaveSettingsTo writes an entry into a
 * bundle, and GetBundleSettings builds an entry back from a bundle. ChooseTheBestLevel generates
 * up to maxTries levels, keeps the serialized level whose usability comes closest to the target,
 * and appends a summary line to the given StringBuilder.
 */
using Unravel;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelBundlesGenerator : MonoBehaviour {

	[Header("Debug")]
	[SerializeField, Range(0, 1f)] float progress;
	[SerializeField, Range(0, 1f)] float bundleProgress;
	[SerializeField] private int generatorTries;

	[Header("Setting")]
	[SerializeField] List<BundleLevelsInfo> bundleLevelsInfos;
	[SerializeField] List<ProgressionEntry> bundlesProgressions;
	[SerializeField] LevelGenerator levelGenerator;
	[SerializeField] LevelUsabilitySpecifier usabilitySpecifier;
	[SerializeField] int maxTries = 10;

	private void SaveSettingsTo(BundleLevelsInfo bundle, ProgressionEntry bundleProgression) {
		var set = new BundleGenerationSettings();
		// X and pathLenght come from minUsability and Y from maxUsability, so the other entry's
		// values for these fields are not kept.
		set.X = bundleProgression.minUsability.x;
		set.Y = bundleProgression.maxUsability.y;

		set.pathLenght = bundleProgression.minUsability.pathLenght;
		set.minUsability = new LevelUsability(bundleProgression.minUsability.pathCrossings, bundleProgression.minUsability.solutionsCount);
		set.maxUsability = new LevelUsability(bundleProgression.maxUsability.pathCrossings, bundleProgression.maxUsability.solutionsCount);
		set.forwardChance = bundleProgression.forwardChance;
		set.distanceToNextField = bundleProgression.distanceToNextField;
		set.maxTries = maxTries;
		bundle.GeneratorSetting = set;
	}

	private ProgressionEntry GetBundleSettings(BundleLevelsInfo bundle) {
		// The rebuilt entry gets a linear 0-to-1 curve and the same X, Y and path length in both
		// usabilities, with levelsCount taken from the bundle.
		var res = new ProgressionEntry {
			progress = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)),
			minUsability = new LevelUsabilityExtended(bundle.GeneratorSetting.minUsability.pathCrossings, bundle.GeneratorSetting.minUsability.solutionsCount, bundle.GeneratorSetting.pathLenght, bundle.GeneratorSetting.X, bundle.GeneratorSetting.Y),
			maxUsability = new LevelUsabilityExtended(bundle.GeneratorSetting.maxUsability.pathCrossings, bundle.GeneratorSetting.maxUsability.solutionsCount, bundle.GeneratorSetting.pathLenght, bundle.GeneratorSetting.X, bundle.GeneratorSetting.Y),
			forwardChance = bundle.GeneratorSetting.forwardChance,
			distanceToNextField = bundle.GeneratorSetting.distanceToNextField,
			overrideLevels = true,
			levelsCount = bundle.Levels.Count,
		};
		return res;
	}

	private string ChooseTheBestLevel(LevelUsability expectedUsability, System.Text.StringBuilder sb) {
		int iteration = 0;
		Level level = null;
		// The default starting value does not matter, because the first generated level is always
		// taken.
		LevelUsability bestUsability = new LevelUsability();
		LevelUsability currentUsability = new LevelUsability();
		var bestLevelSerialized = string.Empty;
		bool firstIteration = true;
		do {
			level = levelGenerator.GenerateNext();
			iteration++;
			currentUsability = usabilitySpecifier.GetUsability(level);
			// && binds tighter than ||, so the first iteration is always accepted. After that, a
			// level is accepted when it has more crossings than the best without exceeding the
			// expected crossings.
			if (currentUsability.pathCrossings > bestUsability.pathCrossings && currentUsability.pathCrossings <= expectedUsability.pathCrossings || firstIteration) {
				firstIteration = false;
				bestLevelSerialized = level.Serialize();
				bestUsability = currentUsability;
			}
			// On equal crossings, the level with fewer solutions wins.
			if (currentUsability.pathCrossings == bestUsability.pathCrossings && currentUsability.solutionsCount < bestUsability.solutionsCount) {
				bestLevelSerialized = level.Serialize();
				bestUsability = currentUsability;
			}

			// Example: expected 4 crossings and 2 solutions. A level with 3/1 is kept, then 4/3
			// replaces it without stopping, then 4/2 replaces it by the tie rule and ends the
			// loop.
			if (bestUsability.pathCrossings >= expectedUsability.pathCrossings && bestUsability.solutionsCount <= expectedUsability.solutionsCount) {
				break;
			}
		} while (iteration < maxTries);

		sb.AppendFormat("Crossing count = {0}, solutionsCount = {1}{2}", bestUsability.pathCrossings, bestUsability.solutionsCount, System.Environment.NewLine);
		return bestLevelSerialized;
	}
}
