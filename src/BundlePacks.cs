/*
 * Groups level packs and turns a flat level index into a pack plus a position inside it by
 * dividing by a fixed default pack size. GetLevel and GetLevelInfo both take the pack from
 * GetPackWithLevel and the in-pack index from GetLevelIDInPack. The mapping therefore treats each
 * pack as holding exactly defaultPackSize levels.
 */
using System.Linq;

public class BundlePacks : System.Collections.IEnumerable {
    private System.Collections.Generic.List<LevelsPack> packs;
    private int defaultPackSize;

    #region Properties
    public int PacksCount {
        get {
            return packs.Count;
        }
    }

    public int LevelsCount {
        get;
        private set;
    }

    public int Bundle {
        get;
        private set;
    }
    #endregion

    public BundlePacks(System.Collections.Generic.List<LevelsPack> packs, int defaultPackSize, int bundle) {
        this.packs = packs;
        // Summed once here, so later changes to the list or to pack sizes are not reflected.
        this.LevelsCount = packs.Sum(x => x.Size);
        this.Bundle = bundle;
        this.defaultPackSize = defaultPackSize;
    }

    public LevelsPack GetPack(int i) {
        return this.packs[i];
    }

    public LevelInfo GetLevelInfo(int levelID) {
        return GetPackWithLevel(levelID).GetLevelInfo(GetLevelIDInPack(levelID));
    }

    public Level GetLevel(int levelID) {
        return GetPackWithLevel(levelID).GetLevel(GetLevelIDInPack(levelID));
    }

    public LevelsPack GetPackWithLevel(int levelID) {
        int index = GetPackIndexForLevel(levelID);
        return this.packs[index];
    }

    public int GetPackIndexForLevel(int levelID) {
        // Example: with defaultPackSize 20, level 45 maps to pack 2, and GetLevelIDInPack gives
        // index 5 inside it.
        return levelID / defaultPackSize;
    }

    private int GetLevelIDInPack(int levelID) {
        return levelID % defaultPackSize;
    }

    public System.Collections.IEnumerator GetEnumerator() {
        return this.packs.GetEnumerator();
    }

    public System.Collections.Generic.List<LevelsPack> GetPacks() {
        return this.packs;
    }
}
