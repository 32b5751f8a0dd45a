/*
 * Checks that hint rewards appear and are granted only when their conditions hold. The daily test
 * drives DailyHintsController directly: it moves the stored next-reward time and unlocks levels to
 * show or hide its holder. The bundle test goes through a levels scene and BundleCompletePopup,
 * reaching private fields by name. It checks that the reward is shown and added once.
 */
using System;
using System.Collections.Generic;
using EngineStandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardsTests : GameTest
{
    [Fact]
    public void DailyHintsAreGivenOnceTheirTimeHasCome()
    {
        StoreWorld.Globals();
        Host.Step(1);
        GameObject root = StoreWorld.Inactive("StartScene");
        GameObject holder = StoreWorld.Child(root, "Holder");
        var daily = StoreWorld.Set(root.AddComponent<DailyHintsController>(), ("holder", holder),
            ("buttonText", StoreWorld.Add<Text>(root, "Button")), ("scarfText", StoreWorld.Add<Text>(root, "Scarf")));
        // The fields are set while the root is inactive, so they are in place before its
        // components wake.
        root.SetActive(true);
        int hints = PrefsDataFacade.Instance.GetHintsCount();
        // With the next reward an hour away, no reward shows.
        PrefsDataFacade.Instance.SetNextDailyFreeHintsTime(DateTime.UtcNow.AddHours(1));
        PrefsDataFacade.Instance.UnlockLevel(0, 0, 0, new List<Vector2>());
        daily.Init();
        daily.CheckReward();
        Assert.False(holder.activeSelf);

        // Even with the time passed, the holder stays hidden until another level is unlocked after
        // level 0. Only the due time and the new progress together show it.
        PrefsDataFacade.Instance.SetNextDailyFreeHintsTime(DateTime.UtcNow.AddMinutes(-1));
        daily.CheckReward();
        Assert.False(holder.activeSelf);
        PrefsDataFacade.Instance.UnlockLevel(0, 0, 1, new List<Vector2>());
        daily.CheckReward();
        Assert.True(holder.activeSelf);

        // Closing grants DailyHintsAmount and moves the next time about 24 hours ahead; the 23.9
        // lower bound allows for time spent since. The later check then finds that time in the
        // future and stays hidden despite new progress.
        daily.OnCloseButtonClicked();
        Assert.Equal(hints + MonetizationExperiments.DailyHintsAmount, PrefsDataFacade.Instance.GetHintsCount());
        Assert.InRange((PrefsDataFacade.Instance.GetNextDailyFreeHintsTime() - DateTime.UtcNow).TotalHours, 23.9, 24);
        PrefsDataFacade.Instance.UnlockLevel(0, 0, 2, new List<Vector2>());
        daily.CheckReward();
        Assert.False(holder.activeSelf);
    }
    [Fact]
    public void FinishingABundleTheFirstTimeGivesItsRewardOnce()
    {
        var scene = LevelsScene.Open();
        Level level = StoreWorld.StartLevel(scene, 0, 1);
        // The popup and its holder are private fields, read by name through LevelsScene.Field.
        var popup = (BundleCompletePopup)LevelsScene.Field(scene.Get<LevelSelectorToGalleryTransition>(), "bundleCompletePopup");
        var shown = (GameObject)LevelsScene.Field(LevelsScene.Field(popup, "popup"), "holder");
        int hints = PrefsDataFacade.Instance.GetHintsCount();
        // With the second argument false, nothing is shown on entering the selector.
        BundleCompleteRewardController.OnLevelComplete(level, false, true);
        popup.OnEnterToLevelSelectorFromGallery(level);
        Assert.False(shown.activeSelf);

        // With true, the popup appears, and closing it grants BundleCompletedAmount hints.
        BundleCompleteRewardController.OnLevelComplete(level, true, true);
        popup.OnEnterToLevelSelectorFromGallery(level);
        Assert.True(shown.activeSelf);
        popup.OnCloseButtonClick();
        Assert.False(shown.activeSelf);
        Assert.Equal(hints + MonetizationExperiments.BundleCompletedAmount, PrefsDataFacade.Instance.GetHintsCount());

        // Repeating the true case neither shows the popup nor grants again, so the reward is given
        // once.
        BundleCompleteRewardController.OnLevelComplete(level, true, true);
        popup.OnEnterToLevelSelectorFromGallery(level);
        Assert.False(shown.activeSelf);
        Assert.Equal(hints + MonetizationExperiments.BundleCompletedAmount, PrefsDataFacade.Instance.GetHintsCount());
    }
}
