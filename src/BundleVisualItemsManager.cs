/*
 * Coordinates the horizontal pager of bundle packs. Init has the builder spawn the packs, which
 * happens a frame later. OnScrollBuilt then places the pager on the stored pack, hides every other
 * pack and collects each pack's back buttons. One more frame later it restores the saved vertical
 * position and calls the caller's callback. As the pager's listener it tracks the current pack,
 * updates page dots and header, and turns vertical scrolling and input off while paging or
 * dragging. Exiting the scene saves the pack index and vertical position to device storage, plus
 * the focused bundle on TV.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BundleVisualItemsManager : MonoBehaviour, AnalogPageScrollListener<BundlePackVisualItem>, ScrollEventsListener
{
	[SerializeField]
	BundlesScrollBuilder builder;

	[SerializeField]
	BundlesHorizontalScroll scroll;

	[SerializeField]
	private ScrollPageDots pageDots;

	[SerializeField]
	private GUI_BundlePackHeader bundlePackHeader;

	[SerializeField]
	private BundlesSwipeTutorial bundlesSwipeTutorial;

	[SerializeField]
	List<BackButtonSupport> backButtons;
	/// <summary>
	/// Created only on TV in Init; every use is guarded by an IsTV check, so it stays null on other
	/// platforms.
	/// </summary>
	BundleSelectorScrollController_TV bundleSelectorScrollController_TV;

	BundlePackVisualItem current;
	List<BundlePackVisualItem> bundlePacks = new List<BundlePackVisualItem>();

	/// <summary>
	/// True between OnOpenBundlesScene and OnExitFromBundlesScene; it gates TV focus changes and
	/// the LevelSelector.CurrentPackID update.
	/// </summary>
	bool isActive;

	System.Action onScrollBuiltCallback;

	/// <summary>
	/// Number of serialized back buttons; entries past this index belong to packs, added in
	/// OnScrollBuilt and cut off again in RemoveScroll.
	/// </summary>
	int defaultBackButtons;

	public void Init(IOpenLevelsButtonClickedListener listener, System.Action onScrollBuiltCallback)
	{
		// Recorded here, before the pack buttons arrive; the builder appends nothing until its
		// coroutine calls OnScrollBuilt a frame later.
		defaultBackButtons = backButtons.Count;
		this.onScrollBuiltCallback = onScrollBuiltCallback;

		if (PlatformRecognition.IsTV)
		{
			bundleSelectorScrollController_TV = new BundleSelectorScrollController_TV();
		}
		builder.BuildScroll(listener, this, OnScrollBuilt);
	}

	public void OnOpenBundlesScene()
	{
		isActive = true;

		if (PlatformRecognition.IsTV)
		{
			int bundle = DeviceStoredData.LastSelectedBundle;
			// Clamped into the built packs as in OnScrollBuilt.
			int pack = Mathf.Clamp(DeviceStoredData.LastSelectedPack, 0, bundlePacks.Count - 1);
			BundlePackVisualItem bundlePack = bundlePacks[pack];
			// A negative stored bundle, such as the -1 from GetCurrentActiveBundle_TV when focus
			// was elsewhere, falls back to activating any available bundle.
			if (bundle >= 0)
			{
				bundlePack.GetScrollRect().Activate_TV(bundle);
			}
			else
			{
				bundlePack.ActivateAvailable_TV();
			}
		}
		else
		{
			bundlesSwipeTutorial.Refresh(false);
		}
	}

	public void OnCloseBundlesScene() { }
	
	public void RemoveScroll()
	{
		// Drops only the pack-owned tail. For example, with 2 default buttons and 3 more from
		// packs, it removes 3 entries starting at index 2.
		backButtons.RemoveRange(defaultBackButtons, backButtons.Count - defaultBackButtons);
		builder.RemoveScroll();
	}

	private void OnScrollBuilt(List<BundlePackVisualItem> bundlePacks)
	{
		this.bundlePacks = bundlePacks;

		// Clamped against the database count, which matches the built list because the builder
		// makes one pack per database entry. A stored 7 with 3 packs becomes 2.
		int lastPackID = Mathf.Clamp(DeviceStoredData.LastSelectedPack, 0, DBs.BundlePackInfosDB.BundlePackInfos.Count() - 1);
		int lastActivePageID = DeviceStoredData.LastSelectedBundle;
		
		BundlePackVisualItem tempSelectedBundlePack = bundlePacks[lastPackID];
		// The builder placed pack n at x = offset × n. Shifting the pager by -x brings that pack
		// to the origin: with offset 1000, pack 2 sits at 2000 and the pager moves to -2000.
		Vector3 offset = tempSelectedBundlePack.transform.localPosition;

		bool useOffset = PlatformRecognition.IsTV;

		scroll.Init(this, Vector3.right * builder.BundlesPackOffset, true, useOffset);
		scroll.transform.localPosition = scroll.transform.localPosition.ChangeX(-offset.x);
		
		scroll.SetNewContent(bundlePacks.Count, tempSelectedBundlePack, lastPackID, -offset);
		scroll.SetAsCurrent(tempSelectedBundlePack, lastPackID, -offset, false);

		scroll.Activate();

		current = bundlePacks[lastPackID];

		pageDots.Display(lastPackID, bundlePacks.Count, bundlePacks.Count);
		RefreshBundlePackHeader(tempSelectedBundlePack);

		// Everything starts hidden except the current pack; afterwards the pager's Activate and
		// RemoveObjects callbacks show and hide packs.
		foreach (BundlePackVisualItem item in bundlePacks)
		{
			item.SetVisible(false);
		}

		bundlePacks.ForEach(x => backButtons.AddRange(x.GetBackButtons()));
		// All back buttons, default and pack-owned, stay disabled until OnEnterBundleScene enables
		// them.
		backButtons.ForEach(x => x.enabled = false);
		current.SetVisible(true);
		StartCoroutine(SetScrollOnPhase(tempSelectedBundlePack, DeviceStoredData.LastBundleVerticalNormalizedPosition));
	}
	/// <summary>
	/// Waits one frame before applying the saved vertical position, so onScrollBuiltCallback fires
	/// a frame after OnScrollBuilt.
	/// </summary>
	IEnumerator SetScrollOnPhase(BundlePackVisualItem currentBundlePack, float phase)
	{
		yield return null;
		currentBundlePack.GetScrollRect().verticalNormalizedPosition = phase;
		onScrollBuiltCallback();
	}

	public void DisableItems()
	{
		bundlePacks.ForEach(x => x.DisableInput());
	}
	void EnableItems()
	{
		bundlePacks.ForEach(x => x.EnableInput());
	}

	/// <summary>
	/// On TV, passing true keeps the previously stored bundle instead of overwriting it with the
	/// current focus.
	/// </summary>
	public void OnExitFromBundlesScene(bool initializeExit)
	{
		isActive = false;

		if (current != null)
		{
			int lastPackID = bundlePacks.IndexOf(current);
			DeviceStoredData.LastBundleVerticalNormalizedPosition = current.GetScrollRect().verticalNormalizedPosition;
			DeviceStoredData.LastSelectedPack = lastPackID;

			if(PlatformRecognition.IsTV && !initializeExit)
			{
				DeviceStoredData.LastSelectedBundle = current.GetScrollRect().GetCurrentActiveBundle_TV();
			}
		}

		scroll.Deactivate();
		bundlePacks.ForEach(x => x.GetScrollRect().DisableScrolling());

		DisableItems();

		backButtons.ForEach(x => x.enabled = false);
	}

	public void OnEnterBundleScene()
	{
		scroll.Activate();
		bundlePacks.ForEach(x => x.GetScrollRect().EnableScrolling());
		bundlePacks.ForEach(x => x.OnBundlesSceneOpened());
		backButtons.ForEach(x => x.enabled = true);

		EnableItems();
	}


	//meths for scroll
	void AnalogPageScrollListener<BundlePackVisualItem>.Activate(BundlePackVisualItem t, Vector3 vector3)
	{
		t.SetVisible(true);
	}

	void AnalogPageScrollListener<BundlePackVisualItem>.RemoveObjects(List<BundlePackVisualItem> objectsToRemove)
	{
		foreach (BundlePackVisualItem item in objectsToRemove)
		{ 
			item.SetVisible(false); 
		}
	}

	BundlePackVisualItem AnalogPageScrollListener<BundlePackVisualItem>.GetObject(int index)
	{
		return bundlePacks[index];
	}

	void AnalogPageScrollListener<BundlePackVisualItem>.OnStartAutoscrollingTo(BundlePackVisualItem temp) {}

	/// <summary>
	/// While a horizontal page move runs, vertical scrolling and item input are off in every pack;
	/// AfterScrollingTo turns them back on.
	/// </summary>
	void AnalogPageScrollListener<BundlePackVisualItem>.OnStartScrolling()
	{
		bundlePacks.ForEach(x => x.GetScrollRect().DisableScrolling());
		if (PlatformRecognition.IsTV)
		{
			bundleSelectorScrollController_TV.OnStartScrolling(current);
		}

		DisableItems();
	}

	//meth from analogpagescroll
	void AnalogPageScrollListener<BundlePackVisualItem>.AfterScrollingTo(BundlePackVisualItem current)
	{
		// The parameter shadows the field, so this stores the pack the pager settled on.
		this.current = current;

		bundlePacks.ForEach(x => x.GetScrollRect().EnableScrolling());
		// Every pack's premium popup is asked to show, not only the current one.
		bundlePacks.ForEach(x => x.GetComponent<GUI_BundlePremiumPopup>().ShowPremiumPopup());

		EnableItems();

		int newPackID = bundlePacks.IndexOf(current);
		pageDots.Refresh(newPackID, bundlePacks.Count);
		RefreshBundlePackHeader(current);
		TryActivateTVObject(current);
		
		// The level selector's pack is only updated while the scene is open.
		if(isActive)
		{
			LevelSelector.CurrentPackID = newPackID;
		}

		//not first
		if(newPackID != 0)
		{
			// Reaching any pack other than the first counts as the player's first pack scroll: a
			// one-time event is reported, the flag is set, and off TV the tutorial refresh fades
			// the swipe hint.
			CAHelper.Instance.TryReportOneTimeEvent(SelbeDor.Onboarding.FirstTimes.BundlePackScrolled.LogEvent, "Onboarding.FirstTimes.BundlePackScrolled");
			DeviceStoredData.HasEverScrolledBundlePack = true;

			if (!PlatformRecognition.IsTV)
			{
				bundlesSwipeTutorial.Refresh(false);
			}
		} 
	}

	/// <summary>
	/// Fires while a page passes under the pointer; it updates dots and header live and sets the
	/// scrolled flag whatever the index, including pack 0.
	/// </summary>
	void AnalogPageScrollListener<BundlePackVisualItem>.OnScrollingAbove(BundlePackVisualItem temp)
	{
		current = temp;
		pageDots.Refresh(bundlePacks.IndexOf(temp), bundlePacks.Count);
		RefreshBundlePackHeader(temp);
		TryActivateTVObject(temp);
		DeviceStoredData.HasEverScrolledBundlePack = true;

		if (!PlatformRecognition.IsTV)
		{
			bundlesSwipeTutorial.Refresh(false);
		}
	}

	/// <summary>
	/// These come from the packs' vertical scroll rects, through the listener handed to the
	/// builder, so a vertical drag pauses horizontal paging and item input.
	/// </summary>
	void ScrollEventsListener.OnBeginDrag()
	{
		scroll.Deactivate();
		DisableItems();
	}
	void ScrollEventsListener.OnEndDrag()
	{
		scroll.Activate();
		EnableItems();
	}

	private void TryActivateTVObject(BundlePackVisualItem current)
	{
		if (PlatformRecognition.IsTV && isActive)
		{
			bundleSelectorScrollController_TV.AfterScrollingTo(current);
		}
	}

	private void RefreshBundlePackHeader(BundlePackVisualItem pack)
	{
		// The index comes from the current field, not the parameter; every caller sets current
		// before calling.
		int packIndex = bundlePacks.IndexOf(current);
		bundlePackHeader.SetBundlePackInfo(packIndex);
	}

	public BundlePackVisualItem GetBundlePackVisualItem(int bundlePackID)
	{
		// Out-of-range ids are clamped, so -1 gives the first pack and a too-large id gives the
		// last.
		bundlePackID = Mathf.Clamp(bundlePackID, 0, bundlePacks.Count - 1);
		return bundlePacks[bundlePackID];
	}
}
