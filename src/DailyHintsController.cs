/*
 * Offers a daily gift of free hints. CheckReward shows the popup only when three conditions hold:
 * the next-gift time has passed, more levels are unlocked now than at the last gift, and the
 * experiment amount is positive. Closing the popup grants the hints and moves the next-gift time
 * forward by TimeSpanBetweenReward hours. It also schedules a reminder notification when fuel mode
 * is off.
 */
using System;
using JalvoVio;
using UnityEngine;
using UnityEngine.UI;

public class DailyHintsController : MonoBehaviour
{
	[SerializeField]
	private GameObject holder;

	[SerializeField]
	private Text buttonText;

	[SerializeField]
	private Text scarfText;

	public void Init()
	{
		holder.SetActive(false);
	}

	public void CheckReward()
	{
		if (Singleton<PrefsDataFacade>.Instance.GetNextDailyFreeHintsTime() < DateTime.UtcNow && Singleton<PrefsDataFacade>.Instance.GetLevelsUnlockedDuringLastDailyGift() < Singleton<PrefsDataFacade>.Instance.UnlockedLevelsCount() && MonetizationExperiments.DailyHintsAmount > 0)
		{
			ShowPopup();
		}
	}

	private void ShowPopup()
	{
		bool flag = MonetizationExperiments.DailyHintsAmount > 1;
		buttonText.text = (flag ? string.Format(LocHelper.GetString("CLAIM_FREE_HINTS"), MonetizationExperiments.DailyHintsAmount) : LocHelper.GetString("CLAIM_FREE_HINT"));
		// The plural and singular texts get different font sizes, for both the button text and the
		// scarf text.
		buttonText.fontSize = (flag ? 90 : 94);
		scarfText.text = (flag ? LocHelper.GetString("DAILY_HINTS") : LocHelper.GetString("DAILY_HINT"));
		scarfText.fontSize = (flag ? 65 : 70);
		holder.SetActive(true);
	}

	public void OnCloseButtonClicked()
	{
		Singleton<PrefsDataFacade>.Instance.AddHints(MonetizationExperiments.DailyHintsAmount);
		SetNextDailyHintsTime();
		holder.SetActive(false);
	}

	private void SetNextDailyHintsTime()
	{
		int timeSpanBetweenReward = DBs.CommonSettingsDB.TimeSpanBetweenReward;
		Singleton<PrefsDataFacade>.Instance.SetNextDailyFreeHintsTime(DateTime.UtcNow + TimeSpan.FromHours(timeSpanBetweenReward));
		if (!FuelExperiments.IsOn)
		{
			// The notification delay is given in seconds, so 24 hours becomes 24 * 60 * 60 =
			// 86400.
			Singleton<LocalNotificationAdapter>.Instance.ScheduleDailyHintNotification(timeSpanBetweenReward * 60 * 60);
		}
	}
}
