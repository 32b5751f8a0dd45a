/*
 * Checks the level data end to end: the database assets the game reads, every shipped level
 * spawned and walked along its solution, selector paging, the combo experiment's level cuts and
 * hidden packs, generator output for each bundle's settings, and the level string format. Tests
 * that touch the databases first set the 45-levels variation through Experiments. AssertWinnable
 * replays a solution with the same straight-move and no-reversal rules the player has, and the
 * Spawner and LevelsController helpers wire those objects by reflection the way the scene does.
 */
using System.Collections.Generic;
using System.Reflection;
using EngineStandIn;
using Unravel;
using UnityEngine;
using Xunit;
using static LevelsScene;
using static StoreWorld;

public class LevelDataTests : GameTest
{
    [Fact]
    public void EveryDbReturnsItsAssetWithTheValuesItsCallersRead()
    {
        // The 45 variation leaves every bundle at its full level list, so counts are not cut.
        Experiments(LevelsComboExperimentValue.NumberOfLevelsInBundle_45);

        // Two packs, where the second is the premium one sold by the PremiumPack1 product.
        Assert.Equal(2, DBs.BundlePackInfosDB.BundlePackInfos.Count);
        BundlePackInfo premium = DBs.BundlePackInfosDB.BundlePackInfos[1];
        Assert.True(premium.IsPremium);
        Assert.Equal(IAPProduct.PremiumPack1, premium.IapProduct);
        BundleInfo tutorial = DBs.BundlePackInfosDB.BundlePackInfos[0].BundleInfos[0];
        Assert.Equal("Tutorial", tutorial.Name);
        Assert.NotNull(tutorial.ColorsInfo.HsvGalleryBgSprite.texture);
        Assert.Contains(DBs.BundlePackInfosDB.BundlePackInfos[0].BundleInfos, b => b.IsLockable);
        Assert.Equal(10, DBs.CommonSettingsDB.NumbersWidth.Length);
        Assert.Equal(0.5f, DBs.CommonSettingsDB.TextureStrengthCurve.Evaluate(0.5f), 3);
        Assert.Empty(DBs.ComboLevelsExperimentDB.RemovedPacksInLessFreeContentExp);
        Assert.True(DBs.ButtonStatesDB.PressTime > 0 && DBs.ButtonStatesDB.ReleaseTime > 0);
        Assert.True(DBs.PopupAnimationDB.FadeDuration > 0 && DBs.PopupAnimationDB.FinalColor.a > 0);
        Assert.Equal(1f, DBs.PopupAnimationDB.ContentAlphaCurve.Evaluate(1f), 3);
        Assert.True(DBs.Highlights_TV.SelectedAlpha > DBs.Highlights_TV.NotSelectedAlpha);
        // No asset load may fall back to a failed Resources lookup.
        Assert.DoesNotContain(Host.Log, l => l.Contains("Resources:"));
    }

    [Fact]
    public void EveryShippedLevelLoadsAndItsSolutionIsWonByStraightMoves()
    {
        Experiments(LevelsComboExperimentValue.NumberOfLevelsInBundle_45);
        // A controllers provider wired by hand, used only for its level provider.
        LevelsProviderFacade provider = LevelsController().GetLevelsProvider();
        LevelSpawner spawner = Spawner();
        int shipped = 0;
        for (int pack = 0; pack < DBs.BundlePackInfosDB.BundlePackInfos.Count; pack++)
        {
            for (int bundle = 0; bundle < provider.GetBundlesCount(pack); bundle++)
            {
                // The selector's static pack and bundle IDs are set first, which the level code
                // reads while spawning.
                LevelSelector.CurrentPackID = pack;
                LevelSelector.CurrentBundleID = bundle;
                int count = provider.GetLevelsInBundleCount(pack, bundle);
                // Each shipped bundle holds 3 to 6 levels.
                Assert.InRange(count, 3, 6);
                for (int i = 0; i < count; i++, shipped++)
                {
                    Level level = provider.GetLevel(pack, bundle, i);
                    Assert.Equal(i, level.IndexInbundle);
                    // Each level is spawned at the origin so its visual fields exist before the
                    // walk.
                    spawner.SpawnLevelAt(level, Vector3.zero, true);
                    AssertWinnable(level.Visual, pack + "-" + bundle + "-" + i);
                }
            }
        }
        // Pack and bundle sizes together give 31 shipped levels.
        Assert.Equal(31, shipped);
    }

    [Fact]
    public void SelectorPagesOfABundleHoldItsLevelsInOrder()
    {
        Experiments(LevelsComboExperimentValue.NumberOfLevelsInBundle_45);

        // Bundle 4 with 4 levels per page, which must give two pages.
        BundlePacks pages = new LevelsPackProvider(DBs.BundlePackInfosDB).GetPacks(0, 4, 4);

        Assert.Equal(2, pages.PacksCount);
        Assert.Equal(6, pages.LevelsCount);
        // 6 levels at 4 per page split as 4 and 2, so the second page starts at level 4.
        Assert.Equal(new[] { 4, 2 }, new[] { pages.GetPack(0).Size, pages.GetPack(1).Size });
        Assert.Equal(4, pages.GetPack(1).FirstLevelID);
        Assert.Equal(5, pages.GetLevelInfo(5).LevelID);
        // With 12 per page, bundle 0's levels fit on one page.
        Assert.Equal(1, new LevelsPackProvider(DBs.BundlePackInfosDB).GetPacks(0, 0, 12).PacksCount);
    }

    [Fact]
    public void ComboVariantCutsLevelsAndLessFreeContentHidesRemovedPacks()
    {
        Experiments(LevelsComboExperimentValue.NumberOfLevelsInBundle_45);
        BundleLevelsInfo info = ScriptableObject.CreateInstance<BundleLevelsInfo>();
        var levels = new List<string>();
        for (int i = 0; i < 45; i++)
        {
            // 45 copies of a 3 x 3 level string so the cuts can be counted.
            levels.Add("3-3;0-0,2-0,");
        }
        info.SetGeneratedLevels(levels);
        ComboLevelsExperiment combo = Singleton<ComboLevelsExperiment>.Instance;

        Assert.Equal(45, info.Levels.Count);
        combo.Variation = LevelsComboExperimentValue.NumberOfLevelsInBundle_36;
        // The 36 and 27 variations cut the list to their numbers without regenerating it.
        Assert.Equal(36, info.Levels.Count);
        combo.Variation = LevelsComboExperimentValue.NumberOfLevelsInBundle_27;
        Assert.Equal(27, info.Levels.Count);

        // LessFreeContent keeps all 45 levels; it acts on packs instead.
        combo.Variation = LevelsComboExperimentValue.LessFreeContent;
        Assert.Equal(45, info.Levels.Count);
        Assert.Equal(2, DBs.BundlePackInfosDB.BundlePackInfos.Count);
        FieldInfo removed = typeof(ComboLevelsExperimentDB).GetField("removedPacksInLessFreeContentExp", BindingFlags.Instance | BindingFlags.NonPublic);
        // Names the premium pack as removed through the private list, because the asset holds it
        // empty.
        removed.SetValue(DBs.ComboLevelsExperimentDB, new List<string> { "premiumpack" });
        // Only the visible list drops the named pack. RealBundlePackInfos still has both, and a
        // level of pack 1 no longer exists.
        Assert.Equal(new[] { "Pack0" }, DBs.BundlePackInfosDB.BundlePackInfos.ConvertAll(p => p.RealName));
        Assert.Equal(2, DBs.BundlePackInfosDB.RealBundlePackInfos.Count);
        Assert.False(DBs.BundlePackInfosDB.ExistLevel(1, 0, 0));
        combo.Variation = LevelsComboExperimentValue.NumberOfLevelsInBundle_45;
        // Back on the 45 variation, the removed pack's levels count as existing again.
        Assert.True(DBs.BundlePackInfosDB.ExistLevel(1, 0, 0));
    }

    [Fact]
    public void GeneratorWithABundleSettingGivesLevelsOfThatSizeAndPathLength()
    {
        Experiments(LevelsComboExperimentValue.NumberOfLevelsInBundle_45);
        LevelGenerator generator = new GameObject("Generator").AddComponent<LevelGenerator>();
        foreach (BundlePackInfo pack in DBs.BundlePackInfosDB.BundlePackInfos)
        {
            foreach (BundleInfo bundle in pack.BundleInfos)
            {
                BundleGenerationSettings s = bundle.LevelsInfo.GeneratorSetting;
                // Each bundle's settings are turned into the digit form the generator takes.
                generator.SetGeneratorSettings(new GeneratorSettings(new Vector2(s.X, s.Y), s.pathLenght, s.forwardChance, s.distanceToNextField).ComplexSeed);
                for (int seed = 0; seed < 5; seed++)
                {
                    Level level = generator.GenerateNext(seed);
                    // Fields is a list of rows, so the row length is the width X and the row count
                    // is the height Y.
                    Assert.Equal(s.X, level.Fields[0].Count);
                    Assert.Equal(s.Y, level.Fields.Count);
                    // Five seeds per bundle must each give exactly the configured path length.
                    Assert.Equal(s.pathLenght, LevelUtilities.GetPathLenght(level.Fields));
                }
            }
        }
    }

    [Fact]
    public void LevelStringBecomesALevelAndBack()
    {
        // Width 3, height 4, then the path's points, with the first as the start and the last as
        // the finish.
        Level level = new LevelSerialization().Deserialize("3-4;0-3,0-0,2-0");

        Assert.Equal(3, level.Fields[0].Count);
        Assert.Equal(4, level.Fields.Count);
        Assert.Equal(new Vector2(0, 3), level.StartField.ID);
        Assert.Equal(new Vector2(2, 0), level.EndField.ID);
        Assert.Equal(3, level.GetField(2, 0).PathIndex);
        Assert.False(level.GetField(1, 1).IsOnPath);
        // Serializing writes the same level back with a trailing comma after every point.
        Assert.Equal("3-4;0-3,0-0,2-0,", level.Serialize());
    }

    [Fact]
    public void SameSeedGivesTheSameLevelAndUsabilityCountsCrossingsAndSolutions()
    {
        LevelGenerator generator = new GameObject("Generator").AddComponent<LevelGenerator>();
        // Gives a 5 x 5 grid with an 11-field path and both chances at 0.5.
        generator.SetGeneratorSettings("55110505");

        // The same seed gives the same level string on a second run.
        Assert.Equal(generator.GenerateNext(502).Serialize(), generator.GenerateNext(502).Serialize());

        LevelUsabilitySpecifier specifier = new GameObject("Usability").AddComponent<LevelUsabilitySpecifier>();
        LevelUsability crossed = specifier.GetUsability(new LevelSerialization().Deserialize("3-3;1-0,1-1,2-1,2-0,0-0,"));
        // This path crosses itself once and has a single solution.
        Assert.Equal(1, crossed.pathCrossings);
        Assert.Equal(1, crossed.solutionsCount);
        LevelUsability open = specifier.GetUsability(new LevelSerialization().Deserialize("4-4;3-1,3-0,0-0,0-2,3-2,3-3,2-3,0-3,"));
        Assert.Equal(0, open.pathCrossings);
        // This path has no crossings, and two solutions are counted for it.
        Assert.Equal(2, open.solutionsCount);
        Assert.Equal(1, specifier.GetUsability(new LevelSerialization().Deserialize("3-3;0-1,2-1,2-0,1-0,1-2,")).pathCrossings);
    }

    /// <summary>
    /// Walks the solution as the player moves: each step a swipe to the nearest unvisited path
    /// field, never straight back, the finish entered last.
    /// </summary>
    private static void AssertWinnable(VisualLevel visual, string id)
    {
        List<VisualField> solution = LevelUtilities.GetSolutionOrder(visual);
        // The walk must begin on the start field and visit every existing field once.
        Assert.Equal(visual.StartField, solution[0]);
        Assert.Equal(visual.ExistingFieldsOnLevel(), solution.Count);
        // None makes the reversal check pass on the first step.
        SwipeDirection last = SwipeDirection.None;
        for (int i = 1; i < solution.Count; i++)
        {
            SwipeDirection direction = LevelUtilities.GetSwipeDirection(solution[i - 1].Field.ID, solution[i].Field.ID);
            // A move straight back along the last direction is never part of a solution.
            Assert.True(i == 1 || direction != last.Opposite(), id);
            // The neighbour that field gives for the swipe direction must be the next field in the
            // solution, so a plain swipe reaches it.
            Assert.True(solution[i - 1].GetField(direction) == solution[i], id + " step " + i);
            // The finish may only be entered on the last step.
            Assert.Equal(i == solution.Count - 1, solution[i].Field.IsFinishField);
            // The field is left as the player would leave it, so later lookups treat it as
            // visited.
            solution[i - 1].OnPlayerExit();
            last = direction;
        }
    }

    private static void Experiments(LevelsComboExperimentValue combo)
    {
        // Sets up game progress first, then forces the combo variation onto the experiment
        // singleton.
        StoreWorld.Progress();
        ComboLevelsExperiment.Instance.Variation = combo;
    }

    private static LevelsControllersProvider LevelsController()
    {
        var go = new GameObject("LevelsControllersProvider");
        LevelsControllersProvider controllers = go.AddComponent<LevelsControllersProvider>();
        Set(controllers, "levelGenerator", go.AddComponent<LevelGenerator>(), "levels", go.AddComponent<LevelsProvider>());
        // Called with no arguments set, which is all these tests need from it.
        controllers.Init(null, null);
        return controllers;
    }

    /// <summary>
    /// The spawner with its two pools and their prefabs, as the levels scene wires them.
    /// </summary>
    private static LevelSpawner Spawner()
    {
        // The field prefab carries its sprite, splash animation and renderers. Its overlay list
        // holds one sprite from the databases.
        GameObject field = Inactive("VisualField");
        var sprite = field.AddComponent<FieldSprite>();
        var splash = field.AddComponent<FieldSplashAnimations>();
        Set(splash, "spriteAnimation", field.AddComponent<SpriteStopMotionAnimation>());
        Set(sprite, "splashAnimations", splash, "solidRenderer", field.AddComponent<SpriteRenderer>(),
            "overlayRenderer", Child(field, "Overlay").AddComponent<SpriteRenderer>(), "overlays", new List<Sprite> { DBs.BundlePackInfosDB.RealBundlePackInfos[0].BundleInfos[0].ColorsInfo.HsvGalleryBgSprite });
        var visualField = field.AddComponent<VisualField>();
        Set(visualField, "fieldSprite", sprite, "fieldAnimations", field.AddComponent<FieldTransformAnimations>());

        // The level prefab, with its input module, pulse, animations and content holder.
        GameObject level = Inactive("VisualLevel");
        var visualLevel = level.AddComponent<VisualLevel>();
        var input = level.AddComponent<LevelInputModule>();
        Set(input, "scaler", level.AddComponent<ButtonPressScaler>());
        Set(visualLevel, "fieldsPulse", level.AddComponent<FieldsPulse>(), "inputModule", input,
            "levelAnimations", level.AddComponent<LevelAnimations>(), "contentHolder", Child(level, "Content").transform);

        // Both pools clone these prefabs, and the spawner takes both pools.
        var go = new GameObject("LevelSpawner");
        var fieldPool = go.AddComponent<VisualFieldPool>();
        Set(fieldPool, "prefab", visualField);
        var levelPool = go.AddComponent<VisualLevelPool>();
        Set(levelPool, "prefab", visualLevel);
        LevelSpawner spawner = go.AddComponent<LevelSpawner>();
        Set(spawner, "visualLevelsPool", levelPool, "fieldsPool", fieldPool);
        // A layers controller built with 0 and no second argument, enough for spawning at a fixed
        // position.
        spawner.Init(new MapLayersController(0), null);
        return spawner;
    }
}
