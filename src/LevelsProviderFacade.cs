/*
 * Builds Level objects from seed strings. A seed is either passed in directly or fetched from the
 * LevelsProvider by pack, bundle and level index; it is then deserialized and tagged with those
 * indices. Constructing the facade runs a RemoteLevelsApplier before any lookup.
 */
using Unravel;
using UnityEngine;

public class LevelsProviderFacade {

    private LevelGenerator generator;
    private LevelsProvider levelsProvider;


    public LevelsProviderFacade(LevelGenerator generator, LevelsProvider levelsProvider) {
        this.generator = generator;
        this.levelsProvider = levelsProvider;

        // Apply runs once, in the constructor, before any level can be fetched through this
        // instance.
        RemoteLevelsApplier levelsApplier = new RemoteLevelsApplier();
        levelsApplier.Apply();
    }


    #region PackLevelAccess
    public Level GetLevel(string levelSeed) {
        // A level built from a raw seed gets no SetLevelInfo call here, so it carries no pack,
        // bundle or level indices from this method.
        Level level = new LevelSerialization().Deserialize(levelSeed);
        return level;
    }

    public Level GetLevel(LevelInfo levelInfo) {
        // Same steps as the three-index overload, with the indices taken from the LevelInfo.
        Level level = new LevelSerialization().Deserialize(levelsProvider.GetLevelSeed(levelInfo.BundlePackID, levelInfo.BundleID, levelInfo.LevelID));
        level.SetLevelInfo(levelInfo.BundlePackID, levelInfo.BundleID, levelInfo.LevelID);
        return level;
    }

    public Level GetLevel(int bundlePack, int bundle, int levelID) {
        Level level = new LevelSerialization().Deserialize(levelsProvider.GetLevelSeed(bundlePack, bundle, levelID));
        level.SetLevelInfo(bundlePack, bundle, levelID);
        return level;
    }

    public int GetBundlesCount(int bundlePack) {
        return levelsProvider.GetBundlesCount(bundlePack);
    }

    public int GetLevelsInBundleCount(int bundlePack, int bundle) {
        return levelsProvider.GetLevelsInBundleCount(bundlePack, bundle);
    }
    #endregion
}
