/*
 * Shows a bundle pack's name as the title and, for premium packs, a localized premium subtitle.
 * The title is set again on every language change. Its height is adjusted by whether a subtitle is
 * present: premium packs keep the original Y, and other packs are shifted by yOffsetWhenAlone.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class GUI_BundlePackHeader : MonoBehaviour
{
	#region Properties

	[SerializeField] private Text titleText;

	[SerializeField] private Text subTitleText;

	[SerializeField] private Color premiumColor;

	[SerializeField] private float yOffsetWhenAlone;

	#endregion



	private float yDefaultPos;

	private BundlePackInfo info;



	#region Sys

	private void Awake()
	{
		// Records the title's starting Y so SetBundlePackInfo places the title relative to a fixed
		// origin and repeated calls do not add up the offset.
		yDefaultPos = titleText.transform.localPosition.y;
	}

	private void OnEnable()
	{
		LocalizationManager.OnLocalizeEvent += OnLocalize;
	}

	private void OnDisable()
	{
		LocalizationManager.OnLocalizeEvent -= OnLocalize;
	}

	void OnLocalize()
	{
		SetTitle();
	}

	#region Misc
	void SetTitle()
	{
		if (info != null)
		{
			titleText.text = info.Name;
		}
	}
	#endregion

	#endregion


	public void SetBundlePackInfo(int bundlePackID)
	{
		info = DBs.BundlePackInfosDB.BundlePackInfos[bundlePackID];

		SetTitle();

		subTitleText.text = info.IsPremium ? LocHelper.GetString("PREMIUM") : string.Empty;
        subTitleText.color = premiumColor;

		// Worked example: with a default Y of 10 and an offset of -15, a premium title stays at 10
		// and a non-premium title moves to -5.
		titleText.transform.localPosition = titleText.transform.localPosition.ChangeY(info.IsPremium ? yDefaultPos : yDefaultPos + yOffsetWhenAlone);
	}
}
