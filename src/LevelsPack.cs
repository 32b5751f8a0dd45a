/*
 * Groups one bundle's level descriptions, starting at FirstLevelID, with the Level objects built
 * from them and a container object. Bundle-wide level indexes map to pack positions by subtracting
 * FirstLevelID, and enumeration yields only the LevelInfo entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelsPack : IEnumerable
{
    public LevelsPack(int bundle, int firstLevelID)
    {
        Bundle = bundle;
        FirstLevelID = firstLevelID;
        levelsInfo = new List<LevelInfo>();
        levels = new List<Level>();
    }

    public GameObject PackContainer { get; private set; }

    /// <summary>
    /// Counts LevelInfo entries, not the Level objects added through AddLevel.
    /// </summary>
    public int Size
    {
        get
        {
            return levelsInfo.Count;
        }
    }

    public int Bundle { get; private set; }
    public int FirstLevelID { get; private set; }

    public void SetPackContainer(GameObject pack)
    {
        PackContainer = pack;
    }

    public void Add(LevelInfo levelInfo)
    {
        levelsInfo.Add(levelInfo);
    }

    public LevelInfo GetLevelInfo(int index)
    {
        return levelsInfo[index];
    }

    public LevelInfo GetLevelInfo(Level item)
    {
        return GetLevelInfo(GetLevelIndexInPack(item.IndexInbundle));
    }

    /// <summary>
    /// For example, with FirstLevelID 10, bundle index 13 gives pack position 3; indexes below
    /// FirstLevelID give negatives, which make GetLevelInfo throw.
    /// </summary>
    public int GetLevelIndexInPack(int levelIndexInBundle)
    {
        return levelIndexInBundle - FirstLevelID;
    }

    public void AddLevel(Level level)
    {

        levels.Add(level);
    }

    /// <summary>
    /// Only the Level list is emptied; LevelInfo entries and PackContainer stay.
    /// </summary>
    public void Remove()
    {
        foreach (var level in levels)
        {
            level.Visual.Remove();
        }

        levels.Clear();
    }

    public Level GetLevel(int indexInBundle)
    {
        return levels[indexInBundle];
    }

    /// <summary>
    /// Yields LevelInfo entries in insertion order.
    /// </summary>
    public IEnumerator GetEnumerator()
    {
        return levelsInfo.GetEnumerator();
    }

    public List<Level> GetLevels()
    {
        return levels;
    }

    private List<LevelInfo> levelsInfo;
    private List<Level> levels = new List<Level>();
}
