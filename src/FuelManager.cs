/*
 * Regenerates fuel over time while the fuel experiment is on and unlimited fuel was not bought,
 * keeping the fuel count and the last recharge time in PrefsDataFacade. Update adds one fuel for
 * each full interval that has passed and moves the stored time forward by one interval for each,
 * so leftover time carries over. Each OnFuelUsed invoke reaches SetFuelNotification, which
 * schedules a local notification. Awakened must run first because it builds the interval that
 * Update and GetTimeLeft read.
 */
using System;

public class FuelManager : Singleton< FuelManager >
{
    public static Action <int> OnFuelUsed = amount => {};

    System.TimeSpan timeSpanBetweenRecharges;

    protected override void Awakened()
    {
        // The constructor takes hours, minutes and seconds, so the whole interval comes from the
        // seconds value.
        timeSpanBetweenRecharges = new System.TimeSpan(0, 0, FuelExperiments.SecondsToRechargeOneFuel);

        OnFuelUsed += SetFuelNotification;
    }

    void OnDestroy()
    {
        OnFuelUsed -= SetFuelNotification;
    }

    void Update()
    {
        if (FuelExperiments.IsOn && !PrefsDataFacade.Instance.WasIAPBought(IAPProduct.UnlimitedFuel))
        {
            if(IsMaxFuel())
            {
                // While full, the timestamp stays pinned to now, so the first fuel after spending
                // takes a full interval.
                PrefsDataFacade.Instance.SetLastTimeFuelRecharged(System.DateTime.UtcNow);
            }
            else
            {
                // A negative time left means an interval has passed. The loop catches up several
                // at once: with a 60 s interval and 150 s elapsed, it adds two fuel, moves the
                // timestamp 120 s and leaves 30 s.
                while (GetTimeLeft().TotalSeconds < 0.0f)
                {
                    if (IsMaxFuel())
                        break;

                    PrefsDataFacade.Instance.AddFuel(1);
                    
                    // Adding the interval instead of setting now keeps the remainder of the
                    // elapsed time.
                    PrefsDataFacade.Instance.SetLastTimeFuelRecharged(PrefsDataFacade.Instance.GetLastTimeFuelRecharged() + timeSpanBetweenRecharges);
                }
            }
        }
    }

    public bool IsMaxFuel()
    {
        return PrefsDataFacade.Instance.GetFuelAmount() >= GetMaxFuel();
    }

    public int GetMaxFuel()
    {
        int factor = PrefsDataFacade.Instance.GetBoughtInappCount(IAPProduct.FuelMaxCap);
        int increaseValue = FuelExperiments.MaxValueIncreaseInapp;

        // Example: base 5, two cap purchases and an increase of 3 give 11.
        return FuelExperiments.MaxValue + PrefsDataFacade.Instance.GetBoughtInappCount(IAPProduct.FuelMaxCap) * FuelExperiments.MaxValueIncreaseInapp;
    }

    public bool VideoFuelActive()
    {
        return FuelExperiments.VideoFuelAmount > 0;
    }

    public System.TimeSpan GetTimeLeft()
    {
        return PrefsDataFacade.Instance.GetLastTimeFuelRecharged() + timeSpanBetweenRecharges - System.DateTime.UtcNow;
    }

    void SetFuelNotification(int fuelUsedAmount)
    {
        if (!FuelExperiments.IsOn || IsMaxFuel())
            return;

        // Max is divided as a float, so a max of 9 gives 4.5. With max 10, fuel 4 and a 300 s
        // interval, 6 missing fuel put the refill 1800 s after the last recharge.
        if (PrefsDataFacade.Instance.GetFuelAmount() <= GetMaxFuel() / 2.0f)
        {
            int fuelMissing = GetMaxFuel() - PrefsDataFacade.Instance.GetFuelAmount();
            System.DateTime lastSpawn = PrefsDataFacade.Instance.GetLastTimeFuelRecharged() + System.TimeSpan.FromTicks(timeSpanBetweenRecharges.Ticks * fuelMissing);

            JalvoVio.LocalNotificationAdapter.Instance.ScheduleDailyHintNotification((int)(lastSpawn - System.DateTime.UtcNow).TotalSeconds);
        }
        else
        {
            // Above half, the notification is simply one day (86400 s) away.
            JalvoVio.LocalNotificationAdapter.Instance.ScheduleDailyHintNotification((int)new TimeSpan(1, 0, 0, 0).TotalSeconds);
        }
    }
}
