/*
 * Splits a bundle's levels into packs of a fixed size and fills them with level infos in order, so
 * pack i holds the bundle's levels from packSize * i up to the next multiple.
 */
using System.Collections.Generic;

public class LevelsPackProvider
{
    BundlePackInfosDB db;

    public LevelsPackProvider(BundlePackInfosDB db)
    {
        this.db = db;
    }




    public BundlePacks GetPacks(int bundlePack, int bundle, int packSize)
    {
        int bundlePacksCount = GetPacksCount(db.BundlePackInfos[bundlePack].BundleInfos[bundle].LevelsInfo.Levels.Count, packSize);
        List<LevelsPack> bundleLevels = CreateEmptyPacks(bundlePacksCount, bundle, packSize);
        FillPacks(bundleLevels, bundlePack, bundle, packSize);
        return new BundlePacks(bundleLevels, packSize, bundle);
    }

    private int PackIndex(int levelID, Vector2Int packSize)
    {
        int packMaxCapacity = packSize.x * packSize.y;
        return levelID % packMaxCapacity;
    }

    private int GetPacksCount(int levelsAmount, int packSize)
    {
        // Rounds up. For example, 10 levels in packs of 4 gives (9 / 4) + 1 = 3, and 0 levels
        // gives one empty pack because -1 / 4 truncates to 0.
        return ((levelsAmount - 1) / packSize) + 1;
    }

    private List<LevelsPack> CreateEmptyPacks(int count, int bundle, int packSize)
    {
        List<LevelsPack> packs = new List<LevelsPack>();
        for (int i = 0; i < count; i++)
        {
            // packSize * i is the bundle index of the first level this pack will receive, e.g. 0,
            // 4 and 8 for packs of 4.
            packs.Add(new LevelsPack(bundle, packSize * i));
        }

        return packs;
    }

    void FillPacks(List<LevelsPack> packs, int bundlePack, int bundle, int packSize)
    {
        int current = 0;

        int max = db.BundlePackInfos[bundlePack].BundleInfos[bundle].LevelsInfo.Levels.Count;

        foreach (var pack in packs)
        {
            // The counter carries over between packs, so each pack continues where the previous
            // one stopped, and filling ends after the bundle's last level.
            for (int i = 0; i < packSize && current < max; i++)
            {
                pack.Add(new LevelInfo(bundlePack, bundle, current));
                current++;
                if (current == max) return;
            }
        }
    }
}
