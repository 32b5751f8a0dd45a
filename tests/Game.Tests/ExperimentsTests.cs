/*
 * Checks how experiments come from the remote config. Weighted variant strings and JSON settings
 * choose level difficulty, bundle size, monetization and fuel numbers, and the choice must survive
 * a restart even when the remote weights change. Further tests cover remote level overrides, the
 * difficulty sequence of pack zero under the LessFreeContent variant, the levels-skip offer, and
 * the parsing and weighted drawing helpers. Remote sets the config, Globals builds the singletons,
 * and UseDb and Bundle supply a level database.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using static RemoteConfigWorld;

public class ExperimentsTests : GameTest
{
    /// <summary>
    /// Going by the assertions below, hos, hp1, mv, strof and fp1 become the starting hints, the
    /// HintPack1 hints, the starting fuel, the recharge seconds and the FuelPack1 fuel; the
    /// settings are JSON arrays packed inside JSON strings.
    /// </summary>
    const string Weights = "{\"LevelsVariantsAvailable2\":\"Bogus-50;Hard-100;\",\"ComboLevelsVariantsAvailable\":\"NumberOfLevelsInBundle_27-100\"," +
        "\"MonetizationSettings\":\"[{\\\"p\\\":100,\\\"vid\\\":\\\"m7\\\",\\\"data\\\":{\\\"hos\\\":9,\\\"hp1\\\":11,\\\"vha\\\":2}}]\"," +
        "\"FuelModeEnable\":\"true-100;false-0\",\"FuelMonetizationSettings\":\"[{\\\"p\\\":100,\\\"vid\\\":\\\"f3\\\",\\\"data\\\":{\\\"strof\\\":30,\\\"mv\\\":12,\\\"fp1\\\":7}}]\"}";

    [Fact]
    public void ExperimentsDrawFromRemoteWeightsKeepTheirVariantAcrossARestartAndChangeTheNumbers()
    {
        Remote(Weights);
        Globals();
        Assert.Equal(12, PrefsDataFacade.Instance.GetFuelAmount());
        BundleInfo bundle = Bundle(30, 30, 30, 30);
        // The second pass runs after Restart with weights that would pick Easy, 36 levels, fuel
        // off and variant m1, yet the same values are expected, so the variants drawn first are
        // kept.
        for (int run = 0; run < 2; run++)
        {
            Assert.Equal(LevelsExperimentValue.Hard, LevelsExperiments.Instance.Variation);
            Assert.Equal(LevelsComboExperimentValue.NumberOfLevelsInBundle_27, ComboLevelsExperiment.Instance.Variation);
            Assert.Equal(3, bundle.LevelsInfo.Difficulty);
            Assert.Equal(27, bundle.LevelsInfo.Levels.Count);
            Assert.Equal("m7", MonetizationExperiments.VariantId);
            Assert.Equal(11, MonetizationExperiments.GetHintsInHintPackCount(IAPProduct.HintPack1));
            Assert.Equal(9, PrefsDataFacade.Instance.GetHintsCount());
            Assert.True(FuelExperiments.IsOn);
            Assert.Equal("f3", FuelExperiments.VariantId);
            Assert.Equal(30, FuelExperiments.SecondsToRechargeOneFuel);
            Assert.Equal(7, FuelExperiments.GetFuelInFuelPackCount(IAPProduct.FuelPack1));

            Remote("{\"LevelsVariantsAvailable2\":\"Easy-100\",\"ComboLevelsVariantsAvailable\":\"NumberOfLevelsInBundle_36-100\",\"FuelModeEnable\":\"false-100\"," +
                "\"MonetizationSettings\":\"[{\\\"p\\\":100,\\\"vid\\\":\\\"m1\\\",\\\"data\\\":{\\\"hos\\\":1}}]\"}");
            Restart();
        }
    }

    [Fact]
    public void OverriddenLevelsReplaceOnlyLevelsNotYetCompleted()
    {
        // Entries are split by "/" as pack-bundle-level, then "_" and the level data. Level 0 is
        // completed and keeps "0:0", level 1 takes the override, and level 40 lies past the 27
        // levels the combo variant keeps.
        Remote("{\"ComboLevelsVariantsAvailable\":\"NumberOfLevelsInBundle_27-100\",\"OverriddenLevels\":\"0-0-0_3-3;0-0,2-0,/0-0-1_4-4;0-0,3-0,/0-0-40_5-5;0-0,/\"}");
        Globals();
        UseDb(Bundle(45));
        PrefsDataFacade.Instance.UnlockLevel(0, 0, 0, new List<Vector2> { Vector2.zero });

        // Creating the facade is what applies the overrides, read back straight after.
        new LevelsProviderFacade(null, null);

        List<string> levels = DBs.BundlePackInfosDB.BundlePackInfos[0].BundleInfos[0].LevelsInfo.Levels;
        Assert.Equal(new[] { "0:0", "4-4;0-0,3-0,", "0:2" }, levels.GetRange(0, 3));
        Assert.Equal(27, levels.Count);
    }

    [Fact]
    public void DifficultySequencesOrderPackZeroAndKeepTheBundlesLessFreeContentHides()
    {
        Remote("{\"LevelsVariantsAvailable2\":\"Expert2-100\",\"ComboLevelsVariantsAvailable\":\"LessFreeContent-100\"}");
        Globals();
        UseDb(With(Bundle(1), "name", "Bundle0"), With(Bundle(1, 1, 1, 1, 1), "name", "Bundle4"), With(Bundle(1, 1, 1), "name", "Bundle3"),
            With(Bundle(1, 1), "name", "Bundle2"), With(Bundle(1), "name", "Bundle1"));
        // Under LessFreeContent the bundle named Hard is to be hidden.
        Set(DBs.ComboLevelsExperimentDB, "removedBundlesInLessFreeContentExp", new List<string> { "Hard" });

        // Run on a task with a five-second limit so that a hang fails the test instead of blocking
        // it.
        Assert.True(Task.Run(DBs.BundlePackInfosDB.SetEasyMediumHardSequence).Wait(5000));
        DBs.BundlePackInfosDB.SetEasyEasyMediumMediumSequence();

        Assert.Equal(new[] { "Tutorial", "Easy", "Medium", "Expert" }, DBs.BundlePackInfosDB.BundlePackInfos[0].BundleInfos.ConvertAll(b => b.Name));
        // Changing the variant alone, without running the sequence again, must bring Hard back
        // into the list.
        ComboLevelsExperiment.Instance.Variation = LevelsComboExperimentValue.NumberOfLevelsInBundle_45;
        Assert.Equal(new[] { "Tutorial", "Easy", "Medium", "Hard", "Expert" }, DBs.BundlePackInfosDB.BundlePackInfos[0].BundleInfos.ConvertAll(b => b.Name));
    }

    [Fact]
    public void LevelsSkipOfferAppearsOnceWhenTheTutorialIsDoneAtThePlayersStage()
    {
        Remote("{\"LevelsVariantsAvailable2\":\"Medium-100\",\"LevelsSkipProbability\":100,\"LevelsSkipRanges\":\"60-120\"}");
        Globals();
        UseDb(Bundle(2));
        GameObject holder = new GameObject("holder");
        GameObject popupObject = new GameObject("popup");
        popupObject.SetActive(false);
        GUI_LevelsSkipPopup popup = With(popupObject.AddComponent<GUI_LevelsSkipPopup>(), "holder", holder);
        popupObject.SetActive(true);
        LevelsSkipExperimentLogic logic = new GameObject("skip").AddComponent<LevelsSkipExperimentLogic>();
        Set(logic, "popup", popup);
        LevelsTimeTracker tracker = new LevelsTimeTracker();
        // Level 0,0,0 is the first tutorial level; the tutorial counts as done only once a level
        // of pack 1 is completed.
        tracker.LevelsCompleted.Add(new LevelsTimeTracker.LevelTime(0, 0, 0, 20f));
        logic.Init(tracker);

        Assert.False(logic.CompletedTutorial);
        tracker.LevelsCompleted.Add(new LevelsTimeTracker.LevelTime(1, 0, 0, 30f));
        Assert.True(logic.CompletedTutorial);
        Assert.Equal(3, logic.StageForPlayer);
        // Raising the first level's time from 20 to 100 seconds moves the player from stage 3 to
        // stage 1, and a range string that cannot be parsed then gives stage 2.
        tracker.LevelsCompleted[0].time = 100f;
        Assert.Equal(1, logic.StageForPlayer);
        Remote("{\"LevelsSkipRanges\":\"fast\"}");
        Assert.Equal(2, logic.StageForPlayer);

        // The offer shows once and targets bundle 2; after it is hidden, opening bundles again
        // must not show it.
        logic.OnBundlesOpened();
        Assert.True(holder.activeSelf);
        Assert.Equal(2, (int)typeof(GUI_LevelsSkipPopup).GetField("bundleIdToOpen", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(popup));
        popup.HidePopup();
        logic.OnBundlesOpened();
        Assert.False(holder.activeSelf);
    }

    [Fact]
    public void RemoteOverrideLevelsSkipBadEntriesAndIsInvalidWithoutAGoodOne()
    {
        // Three entries are bad: a non-numeric pack, only two ids, and no data. Only 1-2-3
        // survives, and one good entry is enough for IsValid.
        Remote("{\"OverriddenLevels\":\"x-0-1_3-3;0-0,/0-0_3-3;/1-2-3_4-4;0-0,/2-2-2/\"}");
        Globals();
        RemoteOverrideLevels data = new RemoteOverrideLevels();
        Assert.True(data.IsValid);
        RemoteLevel level = Assert.Single(data.Data);
        Assert.Equal((1, 2, 3, "4-4;0-0,"), (level.packID, level.bundleID, level.levelID, level.serializedData));

        Remote("{\"OverriddenLevels\":\"garbage\"}");
        Assert.False(new RemoteOverrideLevels().IsValid);
        Remote("{}");
        Assert.False(new RemoteOverrideLevels().IsValid);
    }

    [Fact]
    public void SplitReadsWeightsAndRandomWithProbabilityDrawsInTheirProportion()
    {
        // A trailing ";" adds no entry, and a weight that is not a number throws FormatException.
        List<ObjectWithProbability<bool>> split = CommonExtensions.Split<bool, int>("true-30;false-70;", ';', '-');
        Assert.Equal(new[] { true, false }, split.ConvertAll(x => x.targetObject));
        Assert.Throws<System.FormatException>(() => CommonExtensions.Split<bool, int>("true-x", ';', '-'));

        List<ObjectWithProbability<LevelsExperimentValue>> weights = new List<ObjectWithProbability<LevelsExperimentValue>>
        {
            new ObjectWithProbability<LevelsExperimentValue>(LevelsExperimentValue.Easy, 1),
            new ObjectWithProbability<LevelsExperimentValue>(LevelsExperimentValue.Hard, 0),
            new ObjectWithProbability<LevelsExperimentValue>(LevelsExperimentValue.Auto, 3f)
        };
        int easy = 0;
        // Weights 1, 0 and 3 give Easy a quarter of 4000 draws, about 1000, hence the range 900 to
        // 1100; the weight 0 must never be drawn.
        for (int i = 0; i < 4000; i++)
        {
            LevelsExperimentValue v = weights.RandomWithProbability();
            Assert.NotEqual(LevelsExperimentValue.Hard, v);
            easy += v == LevelsExperimentValue.Easy ? 1 : 0;
        }
        Assert.InRange(easy, 900, 1100);
    }
}
