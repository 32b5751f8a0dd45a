/*
 * Adds a path length and two integers x and y to the base measures, and interpolates all five
 * field by field with the same rounding.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelUsabilityExtended : LevelUsability {
    public int pathLenght;
    public int x;
    public int y;

    /// <summary>
    /// The base parameterless constructor runs first, so all five fields start at 0.
    /// </summary>
    public LevelUsabilityExtended() {
        pathLenght = 0;
        x = 0;
        y = 0;
    }

    public LevelUsabilityExtended(int pathCrossings, int solutionsCount, int pathLenght, int x, int y) {
        this.pathCrossings = pathCrossings;
        this.solutionsCount = solutionsCount;
        this.pathLenght = pathLenght;
        this.x = x;
        this.y = y;
    }

    public static LevelUsabilityExtended Lerp(LevelUsabilityExtended from, LevelUsabilityExtended to, float phase) {
        // Mathf.Lerp clamps phase to 0..1, so a phase of 1.5 yields the to values.
        return new LevelUsabilityExtended(Mathf.RoundToInt(Mathf.Lerp(from.pathCrossings, to.pathCrossings, phase)), Mathf.RoundToInt(Mathf.Lerp(from.solutionsCount, to.solutionsCount, phase)), Mathf.RoundToInt(Mathf.Lerp(from.pathLenght, to.pathLenght, phase)), Mathf.RoundToInt(Mathf.Lerp(from.x, to.x, phase)), Mathf.RoundToInt(Mathf.Lerp(from.y, to.y, phase)));
    }
}
