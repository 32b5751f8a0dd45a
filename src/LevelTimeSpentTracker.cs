using UnityEngine;

/// <summary>
/// Time since the current level started, in unscaled game seconds (transitions may speed up
/// timeScale).
/// </summary>
public class LevelTimeSpentTracker : MonoBehaviour
{
    private float levelStartTime;

    public void OnLevelStarted()
    {
        levelStartTime = Time.unscaledTime;
    }

    public float GetLevelTimeSpentFloat()
    {
        return Time.unscaledTime - levelStartTime;
    }

    /// <summary>
    /// Whole seconds, truncated.
    /// </summary>
    public int GetLevelTimeSpentInt()
    {
        return (int)GetLevelTimeSpentFloat();
    }
}
