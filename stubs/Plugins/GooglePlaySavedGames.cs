// Stand-in for the Stan's Assets Google Play saved games plugin (GooglePlaySavedGamesManager and its types): not its code; snapshots are kept in memory by name.
using System;
using System.Collections.Generic;
using EngineStandIn;
using UnityEngine;

public class GooglePlaySavedGamesManager : SA.Common.Pattern.Singleton<GooglePlaySavedGamesManager>
{
    public static Action<GooglePlayResult> ActionAvailableGameSavesLoaded;
    public static Action<GP_SnapshotConflict> ActionConflict;
    public static Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
    public static Action<GP_SpanshotLoadResult> ActionGameSaveResult;

    public List<GP_SnapshotMeta> AvailableGameSaves { get; private set; } = new List<GP_SnapshotMeta>();

    public void LoadAvailableSavedGames()
    {
        List<GP_SnapshotMeta> metas = new List<GP_SnapshotMeta>();
        foreach (GP_Snapshot s in SavedGamesHost.snapshots.Values)
        {
            metas.Add(s.meta);
        }
        FrameRunner.Later(() =>
        {
            AvailableGameSaves = metas;
            ActionAvailableGameSavesLoaded?.Invoke(new GooglePlayResult(true, "Success"));
        });
    }

    public void LoadSpanshotByName(string name)
    {
        GP_Snapshot stored = SavedGamesHost.Get(name);
        GP_Snapshot s = stored == null ? null : new GP_Snapshot(name, stored.stringData, stored.meta.LastModifiedTimestamp);
        FrameRunner.Later(() => ActionGameSaveLoaded?.Invoke(new GP_SpanshotLoadResult(s != null, s != null ? "Success" : "Snapshot not found", s)));
    }

    public void CreateNewSnapshot(string name, string description, Texture2D image, string data, long playedTime)
    {
        if (SavedGamesHost.failNextSave)
        {
            SavedGamesHost.failNextSave = false;
            throw new InvalidOperationException("Saved games service unavailable");
        }
        // The description, image and playedTime arguments are dropped here, while the Saved Games
        // service keeps them in the snapshot's metadata.
        GP_Snapshot s = new GP_Snapshot(name, data, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        GP_Snapshot other = SavedGamesHost.conflict;
        SavedGamesHost.conflict = null;
        if (other != null)
        {
            other.meta.Title = name;
            FrameRunner.Later(() => ActionConflict?.Invoke(new GP_SnapshotConflict(s, other)));
            return;
        }
        SavedGamesHost.Store(s);
    }
}

public class GooglePlayResult
{
    internal GooglePlayResult(bool succeeded, string message)
    {
        IsSucceeded = succeeded;
        Message = message;
    }

    public bool IsSucceeded { get; private set; }

    public string Message { get; private set; }
}

public class GP_SpanshotLoadResult : GooglePlayResult
{
    internal GP_SpanshotLoadResult(bool succeeded, string message, GP_Snapshot snapshot) : base(succeeded, message)
    {
        Snapshot = snapshot;
    }

    public GP_Snapshot Snapshot { get; private set; }
}

public class GP_SnapshotConflict
{
    internal GP_SnapshotConflict(GP_Snapshot snapshot, GP_Snapshot conflicting)
    {
        Snapshot = snapshot;
        ConflictingSnapshot = conflicting;
    }

    public GP_Snapshot Snapshot { get; private set; }

    public GP_Snapshot ConflictingSnapshot { get; private set; }

    // The chosen snapshot is kept under the conflict's name and reported as a save result.
    public void Resolve(GP_Snapshot s)
    {
        s.meta.Title = Snapshot.meta.Title;
        SavedGamesHost.Store(s);
    }
}

public class GP_Snapshot
{
    public GP_SnapshotMeta meta;
    public string stringData;

    internal GP_Snapshot(string title, string data, long timestamp)
    {
        meta = new GP_SnapshotMeta { Title = title, LastModifiedTimestamp = timestamp };
        stringData = data;
    }
}

public class GP_SnapshotMeta
{
    public string Title;
    public long LastModifiedTimestamp;
}

namespace EngineStandIn
{
    // Host side of the saved games stand-in (not the plugin's API).
    public static class SavedGamesHost
    {
        internal static readonly Dictionary<string, GP_Snapshot> snapshots = new Dictionary<string, GP_Snapshot>();
        internal static GP_Snapshot conflict;
        internal static bool failNextSave;

        // The stored snapshot of that name (its stringData is what the game saved), or null.
        public static GP_Snapshot Get(string name)
        {
            GP_Snapshot s;
            return snapshots.TryGetValue(name, out s) ? s : null;
        }

        // The next save meets this snapshot from another device and raises ActionConflict instead of storing.
        public static void ConflictOnNextSave(string data, long timestamp)
        {
            conflict = new GP_Snapshot(null, data, timestamp);
        }

        // The next save throws, as the plugin does when the saved-games service cannot be reached.
        public static void FailNextSave()
        {
            failNextSave = true;
        }

        public static void Reset()
        {
            snapshots.Clear();
            conflict = null;
            failNextSave = false;
            GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded = null;
            GooglePlaySavedGamesManager.ActionConflict = null;
            GooglePlaySavedGamesManager.ActionGameSaveLoaded = null;
            GooglePlaySavedGamesManager.ActionGameSaveResult = null;
        }

        internal static void Store(GP_Snapshot s)
        {
            snapshots[s.meta.Title] = s;
            FrameRunner.Later(() => GooglePlaySavedGamesManager.ActionGameSaveResult?.Invoke(new GP_SpanshotLoadResult(true, "Success", s)));
        }
    }
}
