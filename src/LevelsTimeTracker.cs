/*
 * Records how long the player took on the first completion of each pack 0 level in bundles 0 and
 * 1, persisting the list to PlayerPrefs under one key. The constructor loads the saved list, and
 * ReportCompletedLevel appends to it and rewrites the whole string after each new entry.
 * LevelsCompleted is what the difficulty balancer reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class LevelsTimeTracker
{
    public class LevelTime
    {
        public int levelID;

        public int bundleID;

        public int packID;

        public float time;

        public LevelTime(int levelID, int bundleID, int bundlePackID, float time)
        {
            this.levelID = levelID;
            this.bundleID = bundleID;
            this.packID = bundlePackID;
            this.time = time;
        }
    }

    /// <summary>
    /// The stored format is 'pack-bundle-level-time;' per entry, e.g. '0-1-4-12.3;', or the
    /// sentinel 'EMPTY' for no entries.
    /// </summary>
    private const string LEVELS_COMPLETED = "LEVELS_COMPLETED_TIMETRACKER";

    private const string ITEMS_SEPARATOR = ";";

    private const string ITEM_FIELDS_SEPARATOR = "-";

    public List<LevelsTimeTracker.LevelTime> LevelsCompleted
    {
        get;
        set;
    }

    public LevelsTimeTracker()
    {
        this.ReadLevelsCompletedInfo();
    }

    public void ReportCompletedLevel(Level level, float time)
    {
        if (level.BundlePack == 0)
        {
            if (level.Bundle == 0 || level.Bundle == 1)
            {
                // Truncates to one decimal: 12.37 becomes 123.7, then 123, then 12.3.
                time = (float)((int)(time * 10f)) / 10f;
                // Only the first completion of a level is kept; repeats never replace the recorded
                // time.
                if (!this.LevelsCompleted.Exists((LevelsTimeTracker.LevelTime x) => x.packID == level.BundlePack && x.bundleID == level.Bundle && x.levelID == level.IndexInbundle))
                {
                    this.LevelsCompleted.Add(new LevelsTimeTracker.LevelTime(level.IndexInbundle, level.Bundle, level.BundlePack, time));
                    this.SaveLevelsCompletedInfo();
                }
            }
        }
    }

    private void SaveLevelsCompletedInfo()
    {
        if (this.LevelsCompleted == null || this.LevelsCompleted.Count == 0)
        {
            // The 'EMPTY' sentinel is checked on read and loads as an empty list.
            PlayerPrefs.SetString("LEVELS_COMPLETED_TIMETRACKER", "EMPTY");
        }
        else
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (LevelsTimeTracker.LevelTime current in this.LevelsCompleted)
            {
                // Fields go in pack, bundle, level, time order, joined by '-', and each entry ends
                // with ';'.
                stringBuilder.AppendFormat("{0}{4}{1}{4}{2}{4}{3}", new object[]
                {
                    current.packID,
                    current.bundleID,
                    current.levelID,
                    current.time,
                    "-"
                });
                stringBuilder.Append(";");
            }
            PlayerPrefs.SetString("LEVELS_COMPLETED_TIMETRACKER", stringBuilder.ToString());
        }
    }

    private void ReadLevelsCompletedInfo()
    {
        // A missing key or the sentinel gives an empty list, so LevelsCompleted is never null
        // after construction.
        if (!PlayerPrefs.HasKey("LEVELS_COMPLETED_TIMETRACKER") || PlayerPrefs.GetString("LEVELS_COMPLETED_TIMETRACKER") == "EMPTY")
        {
            this.LevelsCompleted = new List<LevelsTimeTracker.LevelTime>();
        }
        else
        {
            try
            {
                List<LevelsTimeTracker.LevelTime> list = new List<LevelsTimeTracker.LevelTime>();
                string text = PlayerPrefs.GetString("LEVELS_COMPLETED_TIMETRACKER");
                // The trailing ';' is trimmed so that splitting does not produce a blank final
                // entry.
                text = text.TrimEnd(new char[]
                {
                    ';'
                });
                string[] array = text.Split(new char[]
                {
                    ';'
                });
                string[] array2 = array;
                for (int i = 0; i < array2.Length; i++)
                {
                    string text2 = array2[i];
                    string[] array3 = text2.Split(new char[]
                    {
                        '-'
                    });
                    try
                    {
                        // Stored order is pack, bundle, level, time, but the constructor takes
                        // level, bundle, pack, hence the reversed indices. An entry with missing
                        // or non-numeric fields is logged and skipped.
                        LevelsTimeTracker.LevelTime item = new LevelsTimeTracker.LevelTime(int.Parse(array3[2]), int.Parse(array3[1]), int.Parse(array3[0]), float.Parse(array3[3]));
                        list.Add(item);
                    }
                    catch (Exception)
                    {
                        Debug.LogWarning("Cannot parse level completed time from prefs");
                    }
                }
                this.LevelsCompleted = list;
            }
            catch (Exception)
            {
                Debug.LogWarning("Cannot read levels completed data from prefs");
                this.LevelsCompleted = new List<LevelsTimeTracker.LevelTime>();
            }
        }
    }
}
