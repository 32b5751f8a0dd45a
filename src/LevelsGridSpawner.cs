/*
 * Lays out one pack of levels as a grid of picture thumbnails inside a per-pack container. Spawn
 * reuses levels already in the pack and creates missing ones through the levels provider.
 * PrepareVisualLevel builds each picture by state: solved levels are replayed from the saved
 * solution, available ones are hidden behind a plain picture, and locked ones are marked.
 * GetLevelLike makes a separate copy of a grid level for the gallery transition. Init must run
 * before any of these.
 */
using Unravel;
using System.Collections.Generic;
using UnityEngine;

public class LevelsGridSpawner : MonoBehaviour
{
    [SerializeField] private float packScale = 1;
    [SerializeField] private Vector2Int gridSize;

    [SerializeField] Vector2 spacing;
    [SerializeField] float pictureSize;
    [SerializeField] PictureCreator picturesCreator;
    [SerializeField] GameObject packContainerPrefab;
    [SerializeField] GridHeightOffsetProvider heightOffsetProvider;

    LevelsProviderFacade levelsProvider;
    LevelSpawner levelSpawner;
    LevelResolver levelResolver;

    public Vector2Int GridSize { get { return gridSize; } }
    /// <summary>
    /// Parking spot used while pictures are generated, away from what the camera shows.
    /// </summary>
    Vector3 FAR_POSITION { get { return Vector3.one * 9999; } }

    public void Init(LevelsControllersProvider levelControllers)
    {
        levelsProvider = levelControllers.GetLevelsProvider();
        levelSpawner = levelControllers.GetSpawner();
        levelResolver = new LevelResolver(levelControllers.GetTraceGenerator());
    }

    public void Spawn(LevelsPack pack, Vector3 position)
    {
        // A pack gets one container, created on first spawn and moved on later spawns.
        if (pack.PackContainer == null)
        {
            pack.SetPackContainer(Instantiate(packContainerPrefab, position, Quaternion.identity));
        }
        pack.PackContainer.transform.position = position.AddZ(heightOffsetProvider.GetOffset()).ChangeY(0);

        List<Level> levels = pack.GetLevels();
        List<List<VisualLevel>> spawnedLevels = new List<List<VisualLevel>>();
        int current = 0;
        // Cells fill row by row with current = y * gridSize.x + x, and cells past the pack size
        // get null so the layout keeps its grid shape. For example, a 3x2 grid with 4 levels gives
        // rows [0,1,2] and [3,null,null].
        for (int y = 0; y < gridSize.y; y++)
        {
            spawnedLevels.Add(new List<VisualLevel>());
            for (int x = 0; x < gridSize.x; x++)
            {
                if (current < pack.Size)
                {
                    Level level = null;
                    // Levels are appended in order, so a list shorter than current means this cell
                    // has no level yet.
                    if (levels.Count <= current)
                    {
                        level = SpawnNewLevel(pack, current);
                        pack.AddLevel(level);
                    }
                    else
                    {
                        level = RefreshLevel(pack, levels[current], current);
                    }

                    spawnedLevels[spawnedLevels.Count - 1].Add(level.Visual);
                }
                else
                {
                    spawnedLevels[spawnedLevels.Count - 1].Add(null);
                }

                current++;
            }
        }

        pack.PackContainer.transform.localScale = new Vector3(packScale, packScale, packScale);

        GridLayout.ArragneOnGrid(position,
                                  spawnedLevels,
                                  false,
                                  spacing,
                                  pictureSize,
                                  true, true, true, true
                                  );
    }

    Level SpawnNewLevel(LevelsPack pack, int current)
    {
        LevelInfo info = pack.GetLevelInfo(current);
        Level level = levelsProvider.GetLevel(info);
        PrepareVisualLevel(pack.PackContainer.transform, info.State, level);
        return level;
    }

    Level RefreshLevel(LevelsPack pack, Level level, int current)
    {
        LevelInfo info = pack.GetLevelInfo(current);
        // A picture is rebuilt when its state changed since the cached one, or on every spawn
        // while it is Available. RefreshCacheState then records the new state.
        if (info.State != info.LastState || info.State == LevelState.Available)
        {
            level.Restart();
            info.RefreshCacheState();
            PrepareVisualLevel(pack.PackContainer.transform, info.State, level);
        }
        return level;
    }

    public void RefreshPictureIfRequidred(Level level, BundlePacks bundle)
    {
        // After a win, the grid copy of the level is found by its bundle index and rebuilt only if
        // it is now Unclocked.
        LevelsPack pack = bundle.GetPackWithLevel(level.IndexInbundle);
        Level packLevel = pack.GetLevels()[pack.GetLevelIndexInPack(level.IndexInbundle)];
        LevelInfo info = pack.GetLevelInfo(packLevel);
        if (info.State == LevelState.Unclocked)
        {
            packLevel.Restart();
            PrepareVisualLevel(pack.PackContainer.transform, info.State, packLevel);
        }
    }

    public Vector2 GetLevelOffset(int indexInPack)
    {
        // Index to column and row: with gridSize.x 3, index 4 becomes column 1, row 1.
        Vector2Int levelPlace = new Vector2Int(indexInPack % gridSize.x, indexInPack / gridSize.x);
        return GridLayout.GetOffsetFromCenter(new Vector2(levelPlace.x, levelPlace.y),
                                              new Vector2(gridSize.x, gridSize.y),
                                              spacing,
                                              pictureSize);
    }

    private void PrepareVisualLevel(Transform packContainer, LevelState state, Level level)
    {
        switch (state)
        {
            case LevelState.Unclocked:
                levelSpawner.SpawnLevelAt(level, FAR_POSITION, donNeedAwaitStart:true);
                // The saved solution is applied before the picture is taken so the thumbnail shows
                // the solved image.
                levelResolver.Resolve(level, Singleton<PrefsDataFacade>.Instance.GetLevelSolution(level.BundlePack, level.Bundle, level.IndexInbundle));
                picturesCreator.CreatePictureFrom(level, null, false, calculateStats: true);
                break;
            case LevelState.Available:
                levelSpawner.SpawnLevelAt(level, FAR_POSITION, donNeedAwaitStart: true);
                level.Visual.Hide();
                picturesCreator.CreatePictureFrom(level);
                break;
            case LevelState.Lock:
                // Locked levels are spawned without the start flag that the other two states pass
                // as true.
                levelSpawner.SpawnLevelAt(level, FAR_POSITION, donNeedAwaitStart: false);
                picturesCreator.CreatePictureFrom(level);
                picturesCreator.SetAsLocked(level);
                break;
        }
        // Every state ends parented to the pack container at unit local scale with its number
        // hidden.
        level.Visual.PictureFrame.HideLevelNumber(false);
        level.Visual.transform.SetParent(packContainer);
        level.Visual.transform.localScale = Vector3.one;
    }

    public Level GetLevelLike(Level sender, LevelsPack pack)
    {
        Level newLevel = levelsProvider.GetLevel(sender.BundlePack, sender.Bundle, sender.IndexInbundle);
        LevelInfo info = pack.GetLevelInfo(sender);
        // The copy is left without a pack container.
        PrepareVisualLevel(null, info.State, newLevel);
        newLevel.Visual.PictureFrame.ShowLevelNumber(true);
        // lossyScale is used so the copy matches the on-screen size of the grid picture, including
        // the pack's scale.
        newLevel.Visual.transform.localScale = sender.Visual.transform.lossyScale;
        newLevel.Visual.transform.position = sender.Visual.transform.position;
        return newLevel;
    }
}
