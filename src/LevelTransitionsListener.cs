/*
 * Hooks around moving between levels and spawning one; BeforeLevelSpawned receives the action that
 * starts the level.
 */
using System;

public interface LevelTransitionsListener
{
    void BeforeLevelTransition();
    void AfterLevelTransition(bool isNewLevel);
    void BeforeLevelSpawned(Action startLevel);
    void AfterLevelSpawned(bool wasRestarted);
    void OnScrollingToPicture(Level level);
}
