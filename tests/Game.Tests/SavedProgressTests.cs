/*
 * Checks that progress written through PrefsDataFacade reads back the same after Restart. That
 * covers levels with their solution paths, hints, purchases, experiment enrolment and cloud saves.
 * Restart resets the host on the same persistent data folder and builds the progress world again.
 * Win unlocks a run of levels. One test plants serialized CommonVariables holding an extra key,
 * then reads the stored bytes back through a binder that maps CommonVariables to Capture, which
 * exposes the raw entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using EngineStandIn;
using FriendClassesOnlyForPrefsDataFacade;
using JalvoVio;
using UnityEngine;
using Xunit;

/// <summary>
/// Saved progress (PrefsDataFacade and its storage classes) over the engine's PlayerPrefs; a
/// restart rebuilds the world on the same data folder.
/// </summary>
public class SavedProgressTests : GameTest
{
    static PrefsDataFacade Prefs => PrefsDataFacade.Instance;

    static void Start() => StoreWorld.Progress();

    static void Restart()
    {
        Host.Reset(Application.persistentDataPath);
        Start();
    }

    /// <summary>
    /// Counts come from the loaded DBs. The pack and bundle must be in range, or the list indexer
    /// throws.
    /// </summary>
    static int LevelsIn(int pack, int bundle) => DBs.BundlePackInfosDB.BundlePackInfos[pack].BundleInfos[bundle].LevelsInfo.Levels.Count;

    /// <summary>
    /// Unlocks levels from "from" up to "to" minus one, so Win(0, 1, 0, 2) solves levels 0 and 1.
    /// Each solution is the path (0,0), (level,1), so it differs per level.
    /// </summary>
    static void Win(int pack, int bundle, int from, int to)
    {
        for (int level = from; level < to; level++)
        {
            Prefs.UnlockLevel(pack, bundle, level, new List<Vector2> { new Vector2(0, 0), new Vector2(level, 1) });
        }
    }

    [Fact]
    public void WonLevelIsCompletedWithItsSolutionAfterRestart()
    {
        Start();
        var path = new List<Vector2> { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1) };
        Prefs.UnlockLevel(0, 1, 0, path);

        Restart();

        // Only the exact level unlocked is completed. Its neighbour in the same bundle and the
        // same index in another bundle are not, and an unsolved level has a null solution.
        Assert.True(Prefs.IsLevelCompleted(0, 1, 0));
        Assert.False(Prefs.IsLevelCompleted(0, 1, 1));
        Assert.False(Prefs.IsLevelCompleted(0, 0, 0));
        Assert.Equal(path, Prefs.GetLevelSolution(0, 1, 0));
        Assert.Null(Prefs.GetLevelSolution(0, 1, 1));
    }

    [Fact]
    public void HintsAddedAndRemovedSurviveRestart()
    {
        Start();
        int start = Prefs.GetHintsCount();
        Prefs.AddHints(3);
        Prefs.RemoveHints(1);

        Restart();

        Assert.Equal(start + 2, Prefs.GetHintsCount());
    }

    [Fact]
    public void BoughtIAPIsReportedOnceAfterItsGrantAndKeptAfterRestart()
    {
        StoreWorld.Globals();
        Host.Step(3);
        var reported = new List<(IAPProduct, int)>();
        // The handler records the free-hint count at the moment of the event. The expected
        // (HintPerLevel, 1) shows the grant is done before the event fires, and the single entry
        // shows it fires once.
        Prefs.OnIAPProductBought += p => reported.Add((p, Prefs.GetFreeHintsCount()));
        Assert.False(Prefs.HasNoAds());

        StoreWorld.Buy(IAPProduct.HintPerLevel);

        Assert.Equal(new[] { (IAPProduct.HintPerLevel, 1) }, reported);
        Restart();
        Assert.True(Prefs.WasIAPBought(IAPProduct.HintPerLevel));
        Assert.False(Prefs.WasIAPBought(IAPProduct.PremiumPack1));
        Assert.Equal(1, Prefs.GetBoughtInappCount(IAPProduct.HintPerLevel));
        // After the restart, the HintPerLevel purchase also reads as no-ads in both the facade and
        // DeviceStoredData.
        Assert.True(Prefs.HasNoAds() && DeviceStoredData.HasNoAds);
    }

    [Fact]
    public void StoredValueWithUnknownKeyIsWrittenBackUnchanged()
    {
        // The value is planted before Start, so the first load reads HINTS as 7 and meets
        // NEWER_KEY, for which it has no field.
        PlayerPrefs.SetString("COMMON_VARIABLES", CommonMethods.BytesToString(CommonMethods.SerializeToBytes(new NewerVariables())));
        Start();
        Assert.Equal(7, Prefs.GetHintsCount());

        Prefs.AddHints(1);

        // After AddHints(1), HINTS is stored as 8, and NEWER_KEY still holds its value.
        var formatter = new BinaryFormatter { Binder = new CaptureBinder() };
        var stored = (Capture)formatter.Deserialize(new MemoryStream(CommonMethods.StringToBytes(PlayerPrefs.GetString("COMMON_VARIABLES"))));
        Assert.Equal("kept", stored.Entries["NEWER_KEY"]);
        Assert.Equal(8, stored.Entries["HINTS"]);
    }

    [Fact]
    public void LevelsSkipEnrolmentIsDrawnOnlyOnce()
    {
        Start();
        // The first draw happens with no remote setting and leaves the device out. Raising the
        // probability to 100 and restarting does not draw again, so the flag stays false.
        StoreWorld.Global<LevelsSkipExperimentInitializer>();
        Assert.False(DeviceStoredData.IsLevelsSkipExpEnable);
        RemoteConfigWorld.Remote("{\"LevelsSkipProbability\":100}");

        Restart();
        StoreWorld.Global<LevelsSkipExperimentInitializer>();

        Assert.False(DeviceStoredData.IsLevelsSkipExpEnable);
    }

    [Fact]
    public void NextAvailableLevelFollowsTheHighestSolvedAndStopsAtTheLast()
    {
        Start();
        int count = LevelsIn(0, 1);
        // With nothing solved, the highest level is -1, the available level is 0, and level -1
        // counts as completed.
        Assert.Equal(-1, Prefs.GetHighestLevelInBundle(0, 1));
        Assert.Equal(0, Prefs.GetCurrentAvailableLevelInBundle(0, 1));
        Assert.True(Prefs.IsLevelCompleted(0, 1, -1));

        Win(0, 1, 0, 2);
        Assert.Equal(1, Prefs.GetHighestLevelInBundle(0, 1));
        Assert.Equal(2, Prefs.GetCurrentAvailableLevelInBundle(0, 1));

        // Once every level is solved, the available level stays at count - 1 instead of moving
        // past the end. Bundle 2 is untouched and stays at 0.
        Win(0, 1, 2, count);
        Assert.Equal(count - 1, Prefs.GetCurrentAvailableLevelInBundle(0, 1));
        Assert.Equal(0, Prefs.GetCurrentAvailableLevelInBundle(0, 2));
    }

    [Fact]
    public void BundleAndPackCompleteOnlyWhenEveryLevelIsSolved()
    {
        Start();
        int bundles = DBs.BundlePackInfosDB.BundlePackInfos[0].BundleInfos.Count;
        int total = 0;
        for (int b = 0; b < bundles; b++)
        {
            // Every bundle is fully won except the last, which is left one level short.
            Win(0, b, 0, LevelsIn(0, b) - (b == bundles - 1 ? 1 : 0));
            total += LevelsIn(0, b);
        }

        Assert.True(Prefs.IsBundleCompleted(0, 0));
        Assert.False(Prefs.IsBundleCompleted(0, bundles - 1));
        Assert.False(Prefs.IsPackCompleted(0));

        // Winning that last level completes the pack, and the total checks that
        // UnlockedLevelsCount sums every bundle. Pack 99 and a bundle index equal to the count
        // answer false rather than throwing.
        Win(0, bundles - 1, LevelsIn(0, bundles - 1) - 1, LevelsIn(0, bundles - 1));
        Assert.True(Prefs.IsPackCompleted(0));
        Assert.Equal(total, Prefs.UnlockedLevelsCount());
        Assert.False(Prefs.IsPackCompleted(1));
        Assert.False(Prefs.IsPackCompleted(99));
        Assert.False(Prefs.IsBundleCompleted(0, bundles));
    }

    [Fact]
    public void CloudSaveAfterRestartHoldsLevelsOfEarlierRuns()
    {
        Start();
        Win(0, 2, 0, 1);
        Restart();
        // The cloud adapter wakes and the local user signs in before the save; three steps then
        // let the save complete.
        StoreWorld.Global<RankingCloudAdapter>();
        Social.localUser.Authenticate(ok => { });

        Prefs.SaveGameStateCloud();
        Host.Step(3);

        // The saved string is Base64 of serialized bytes holding an object array. Its item at
        // index 1 is the bundle list, which holds only bundle 2 with level 0 from the earlier run.
        string data = RankingCloudHelpers.Base64Decode(EngineStandIn.SavedGamesHost.Get("SaveGame").stringData);
        var state = CommonMethods.DeserializeFromBytes<object[]>(CommonMethods.StringToBytes(data));
        BundleStoredData saved = Assert.Single((BundleStoredData[])state[1]);
        Assert.Equal(2, saved.BundleID);
        Assert.Equal(0, Assert.Single(saved.levels).ID);
    }

    /// <summary>
    /// A CommonVariables as a newer game version writes it, with a key this version does not know.
    /// </summary>
    [Serializable]
    class NewerVariables : ISerializable
    {
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SetType makes the formatter record this object as CommonVariables, so the game's
            // loader reads it as its own type with one extra entry.
            info.SetType(typeof(CommonVariables));
            info.AddValue("HINTS", 7);
            info.AddValue("NEWER_KEY", "kept");
        }
    }

    /// <summary>
    /// Reads a stored CommonVariables as its raw entries.
    /// </summary>
    [Serializable]
    class Capture : ISerializable
    {
        public readonly Dictionary<string, object> Entries = new Dictionary<string, object>();

        /// <summary>
        /// The formatter calls this constructor on load, and it copies every stored entry,
        /// including names CommonVariables has no field for.
        /// </summary>
        Capture(SerializationInfo info, StreamingContext context)
        {
            foreach (SerializationEntry e in info)
            {
                Entries[e.Name] = e.Value;
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context) { }
    }

    class CaptureBinder : SerializationBinder
    {
        /// <summary>
        /// Any other name returns null, which leaves the formatter to resolve the type in its usual
        /// way.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName) =>
            typeName == typeof(CommonVariables).FullName ? typeof(Capture) : null;
    }
}
