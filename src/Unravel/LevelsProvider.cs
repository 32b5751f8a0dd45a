using UnityEngine;
using Unravel.DBs;

namespace Unravel
{
    public class LevelsProvider : MonoBehaviour
    {
        /// <summary>
        /// Returns the stored level text for a pack, bundle and level index; an index out of range
        /// throws.
        /// </summary>
        public string GetLevelSeed(int bundlePack, int bundle, int levelID)
        {
            return BundlePackInfosDB.BundlePackInfos[bundlePack].BundleInfos[bundle].LevelsInfo.Levels[levelID];
        }
        public int GetBundlesCount(int bundlePack)
        {
            return BundlePackInfosDB.BundlePackInfos[bundlePack].BundleInfos.Count;
        }
        public int GetLevelsInBundleCount(int bundlePack, int bundle)
        {
            return BundlePackInfosDB.BundlePackInfos[bundlePack].BundleInfos[bundle].LevelsInfo.Levels.Count;
        }
    }

}
