/// <summary>
/// Holds one remote level override: its pack, bundle and level indices and the level's serialized
/// data string.
/// </summary>
public class RemoteLevel {
    public int packID;
    public int bundleID;
    public int levelID;

    public string serializedData;

    public RemoteLevel(int pack, int bundle, int level, string levelData) {
        packID = pack;
        bundleID = bundle;
        levelID = level;
        serializedData = levelData;
    }
}
