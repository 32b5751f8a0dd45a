using System;
using EngineStandIn;
using Xunit;

public class FuelTests : GameTest
{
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
        DateTime last = DateTime.UtcNow.AddSeconds(-150);
        PrefsDataFacade.Instance.SetLastTimeFuelRecharged(last);
        Host.Step(1);
        Assert.Equal(7, Fuel);
        Assert.InRange((PrefsDataFacade.Instance.GetLastTimeFuelRecharged() - last).TotalSeconds, 119, 121);
        Assert.InRange(FuelManager.Instance.GetTimeLeft().TotalSeconds, 28, 32);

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
        PrefsDataFacade.Instance.BuyIAP(IAPProduct.FuelMaxCap);
        Assert.Equal(15, FuelManager.Instance.GetMaxFuel());
        PrefsDataFacade.Instance.SetLastTimeFuelRecharged(DateTime.UtcNow.AddSeconds(-61));
        Host.Step(1);
        Assert.Equal(11, Fuel);

        PrefsDataFacade.Instance.BuyIAP(IAPProduct.UnlimitedFuel);
        PrefsDataFacade.Instance.SetLastTimeFuelRecharged(DateTime.UtcNow.AddHours(-1));
        Host.Step(1);
        Assert.Equal(11, Fuel);
    }
}
