/*
 * Holds two difficulty measures, path crossings and solutions count, and interpolates between two
 * settings, rounding to whole numbers.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelUsability {
    public int pathCrossings = 3;
    public int solutionsCount = 3;

    public LevelUsability() {
        // Replaces the initializer values of 3, so a default instance starts at 0.
        pathCrossings = 0;
        solutionsCount = 0;
    }

    public LevelUsability(int pathCrossings, int solutionsCount) {
        this.pathCrossings = pathCrossings;
        this.solutionsCount = solutionsCount;
    }

    public static LevelUsability Lerp(LevelUsability from, LevelUsability to, float phase) {
        // Example: from 0 to 5 at phase 0.5 gives 2.5, which RoundToInt rounds to the even value
        // 2.
        return new LevelUsability(Mathf.RoundToInt(Mathf.Lerp(from.pathCrossings, to.pathCrossings, phase)), Mathf.RoundToInt(Mathf.Lerp(from.solutionsCount, to.solutionsCount, phase)));
    }
}
