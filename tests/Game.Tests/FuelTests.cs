/*
 * Checks the brush (fuel) economy: timed recharge up to a cap, purchases that raise the cap or
 * stop the recharge, the charge for starting a level with its refund, the refused start that
 * offers the store, and the animated counter. Tests move the clock by rewriting the last-recharge
 * time, then step the host so the fuel manager catches up.
 */
using System;
using EngineStandIn;
using UnityEngine;
using Xunit;

public class FuelTests : GameTest
{
    /// <summary>
    /// Clears the store-open flag that the popup test sets, then runs the shared reset.
    /// </summary>
    public override void Dispose()
    {
        InappStoreSceneManager.IsOpen = false;
        base.Dispose();
    }

    static int Fuel => PrefsDataFacade.Instance.GetFuelAmount();

    [Fact]
    public void BrushesComeBackOneAnIntervalUpToTheCap()
    {
        StoreWorld.Globals(true);
        Host.Step(1);
        Assert.True(FuelExperiments.IsOn);
        Assert.Equal(10, FuelManager.Instance.GetMaxFuel());
        Assert.Equal(10, Fuel);

        PrefsDataFacade.Instance.UseFuel(5);
        // 150 s back gives two full 60 s intervals, so 5 brushes become 7. The last-recharge time
        // moves forward 120 s, and 30 s remain to the next brush.
        DateTime last = DateTime.UtcNow.AddSeconds(-150);
        PrefsDataFacade.Instance.SetLastTimeFuelRecharged(last);
        Host.Step(1);
        Assert.Equal(7, Fuel);
        Assert.InRange((PrefsDataFacade.Instance.GetLastTimeFuelRecharged() - last).TotalSeconds, 119, 121);
        Assert.InRange(FuelManager.Instance.GetTimeLeft().TotalSeconds, 28, 32);

        // An hour is far more than the 3 missing brushes need, so fuel stops at the cap of 10 and
        // the recharge time is set to now.
        PrefsDataFacade.Instance.SetLastTimeFuelRecharged(DateTime.UtcNow.AddHours(-1));
        Host.Step(2);
        Assert.Equal(10, Fuel);
        Assert.InRange((DateTime.UtcNow - PrefsDataFacade.Instance.GetLastTimeFuelRecharged()).TotalSeconds, 0, 2);
    }

    [Fact]
    public void MaxCapPurchaseRaisesTheCapAndUnlimitedFuelStopsTheClock()
    {
        StoreWorld.Globals(true);
        Host.Step(1);
        // The cap purchase lifts the cap from 10 to 15 and is recorded under its SKU.
        StoreWorld.Buy(IAPProduct.FuelMaxCap);
        Assert.Equal(15, FuelManager.Instance.GetMaxFuel());
        Assert.Contains("sku.fuelmaxcap", BillingHost.Owned);
        // One interval from a full 10 gives 11, so recharge goes on toward the new cap.
        PrefsDataFacade.Instance.SetLastTimeFuelRecharged(DateTime.UtcNow.AddSeconds(-61));
        Host.Step(1);
        Assert.Equal(11, Fuel);

        StoreWorld.Buy(IAPProduct.UnlimitedFuel);
        // With unlimited fuel owned, an hour's wait adds nothing.
        PrefsDataFacade.Instance.SetLastTimeFuelRecharged(DateTime.UtcNow.AddHours(-1));
        Host.Step(1);
        Assert.Equal(11, Fuel);
    }
    [Fact]
    public void ALevelCostsItsBundlesFuelAndLeavingBeforeAMoveRefundsIt()
    {
        var scene = LevelsScene.Open(true);
        // Bundle 3 costs 2 brushes, taken as the level starts.
        StoreWorld.StartLevel(scene, 0, 3);
        Assert.Equal(10 - 2, Fuel);
        scene.Director.OnBackToGallery();
        Assert.Equal(10, Fuel);
    }

    [Fact]
    public void NotEnoughBrushesBlocksTheLevelAndOffersTheStore()
    {
        var scene = LevelsScene.Open(true);
        StoreWorld.StoreLoads(scene.Scenes);
        // 10 - 9 leaves 1 brush, below the bundle's cost of 2, so the start is refused and nothing
        // is charged.
        PrefsDataFacade.Instance.UseFuel(9);
        int hints = PrefsDataFacade.Instance.GetHintsCount();
        StoreWorld.StartLevel(scene, 0, 3);
        Assert.Equal(1, Fuel);
        var fuelUse = (FuelUseController)LevelsScene.Field(scene.Director, "fuelUseController");
        var popup = (GUI_NotEnoughFuelPopup)LevelsScene.Field(fuelUse, "notEnoughFuelPopup");
        Assert.False(fuelUse.IsMoveAvailable());
        Assert.True(((UnityEngine.GameObject)LevelsScene.Field(popup, "holder")).activeSelf);
        // While moves are blocked, the hint button must not spend a hint.
        scene.Director.OnHintButtonClick();
        Assert.Equal(hints, PrefsDataFacade.Instance.GetHintsCount());

        popup.GoToStore();
        LevelsScene.RunUntil(() => InappStoreSceneManager.IsOpen);
        scene.Director.OnBackToGallery();
        // Nothing was charged, so leaving refunds nothing.
        Assert.Equal(1, Fuel);
    }

    [Theory]
    [InlineData(10, 0)]
    [InlineData(5, 5)]
    public void TheBrushCounterEndsOnTheNewAmountAlsoWhenStepsAreShorterThanAFrame(int from, int to)
    {
        var text = new GameObject("Counter").AddComponent<UnityEngine.UI.Text>();
        var counting = text.gameObject.AddComponent<CountingAnimation>();
        var curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        // 0.01 s per number is shorter than one 60 Hz frame.
        LevelsScene.Set(counting, "text", text, "sizeCurve", curve, "alphaCurve", curve, "oneNumberDuration", 0.01f);
        string shown = null;
        Host.Step(1);

        counting.Animate(from, to, () => shown = text.text);
        Host.RunSeconds(1f);
        Assert.Equal(to.ToString(), shown);
    }
}
