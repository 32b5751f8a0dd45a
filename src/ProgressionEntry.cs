/*
 * Serializable settings for one progression stage: a progress curve, minimum and maximum
 * usability, a level count, and tuning values.
 */
using UnityEngine;
using System;

[Serializable]
public class ProgressionEntry {
    public AnimationCurve progress;
    public LevelUsabilityExtended minUsability;
    public LevelUsabilityExtended maxUsability;
    public int levelsCount = 100;
    public float forwardChance = 0.4f;
    public float distanceToNextField = 0.5f;
    public bool overrideLevels = true;
}
