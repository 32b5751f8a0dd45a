/*
 * On each enable it shows the one bar whose dot count equals the required interstitial charges,
 * clamped to 3–5. It colours that bar's first dots active, one per charge, and the rest disabled.
 * ProgressBar groups a holder with per-dot image sets.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using System;

public class ChargesProgressBar : MonoBehaviour
{
	[SerializeField]
	List<ProgressBar> progressBars;

	private void OnEnable()
	{
		RefreshVisuals();
	}

	private void RefreshVisuals()
	{
		int charges = PrefsDataFacade.Instance.GetInterstitialChargesCount();

		int chargesRequired = Mathf.Clamp(MonetizationExperiments.InterstitialsChargesRequired, 3, 5);
		// Charges are capped at the requirement: 7 charges with 4 required shows all 4 dots
		// active.
		charges = Mathf.Clamp(charges, 0, chargesRequired);

		progressBars.ForEach(x => x.Holder.SetActive(false));
		// Find gives null when no bar matches, so the list needs one bar for each count from 3 to
		// 5.
		ProgressBar targetProgressBar = progressBars.Find(x => x.MaxDotsCount == chargesRequired);
		targetProgressBar.Holder.SetActive(true);
		targetProgressBar.SetColor(charges, DBs.CommonSettingsDB.InterstitialChargesProgressBarActiveColor, DBs.CommonSettingsDB.InterstitialChargesProgressBarDisabledColor);
	}



	[Serializable]
	public class ProgressBar
	{
		[SerializeField]
		private int maxDotsCount;

		[SerializeField]
		GameObject holder;

		[SerializeField]
		List<ImageArray> bars;

		public int MaxDotsCount
		{
			get
			{
				return maxDotsCount;
			}
		}

		public GameObject Holder
		{
			get
			{
				return holder;
			}
		}

		public void SetColor(int dotsActive, Color activeColor, Color disabledColor)
		{
			// Each loop pass is one dot; bars must hold at least maxDotsCount entries.
			for (int i = 0; i < maxDotsCount; i++)
			{
				bool dotActive = i < dotsActive;
				bars[i].images.ToList().ForEach(x => x.color = dotActive ? activeColor : disabledColor);
			}
		}
	}

	[Serializable]
	public class ImageArray
	{
		public Image[] images;
	}

}
