/*
 * Looks up level data in the static bundle-pack database: the level string for a pack, bundle and
 * level index, plus the counts of bundles and levels that bound those indices.
 */
using UnityEngine;

namespace Unravel
{
    public class LevelsProvider : MonoBehaviour
    {
        public string GetLevelSeed(int bundlePack, int bundle, int levelID)
        {
            return DBs.BundlePackInfosDB.BundlePackInfos[bundlePack].BundleInfos[bundle].LevelsInfo.Levels[levelID];
        }
        public int GetBundlesCount(int bundlePack)
        {
            return DBs.BundlePackInfosDB.BundlePackInfos[bundlePack].BundleInfos.Count;
        }
        public int GetLevelsInBundleCount(int bundlePack, int bundle)
        {
            return DBs.BundlePackInfosDB.BundlePackInfos[bundlePack].BundleInfos[bundle].LevelsInfo.Levels.Count;
        }
    }

}
