using System;
using UnityEngine;

/// <summary>
/// The TV start screen's free-hints claim: the hints TV_HintsOffer announces are given on the
/// first TV visit and again once the time between rewards has passed.
/// </summary>
public class HintsRewardClaimer_TV : MonoBehaviour
{
    private const int FREE_HINTS = 3;

    public void Init()
    {
        PrefsDataFacade prefs = Singleton<PrefsDataFacade>.Instance;
        if (!prefs.WasOpenedOnTV() || prefs.GetNextTVFreeHintsTime() < DateTime.UtcNow)
        {
            prefs.AddHints(FREE_HINTS);
            prefs.SetNextTVFreeHintsTime(DateTime.UtcNow + TimeSpan.FromHours(DBs.CommonSettingsDB.TimeSpanBetweenReward));
        }
    }
}
