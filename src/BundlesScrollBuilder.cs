/*
 * Builds the pack pages a frame after BuildScroll is called. For each pack in the database it
 * instantiates a pack prefab under the pager and fills it with one bundle item per bundle entry.
 * Packs are spaced bundlesPackOffset apart on x, and the list is then handed to the callback. On
 * TV it also binds each bundle's navigation button to the pack's scroll rect and links neighbours
 * up and down. RemoveScroll clears and destroys the built packs, so it depends on a prior build.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BundlesScrollBuilder : MonoBehaviour
{
    [SerializeField]
    private GameObject bundlePrefab;

    [SerializeField]
    private GameObject bundlesPackPrefab;

    [SerializeField]
    private BundlesHorizontalScroll scroll;

    [SerializeField]
    private float bundlesPackOffset;

    [SerializeField]
    private ScrollForceProvider_TV forceProvider_TV;

    public float BundlesPackOffset
    {
        get
        {
            return bundlesPackOffset;
        }
    }

    /// <summary>
    /// Kept from BuildScroll so CreatePack can pass them to every bundle item and pack.
    /// </summary>
    IOpenLevelsButtonClickedListener listener;
    ScrollEventsListener scrollListener;
    List<BundlePackVisualItem> bundlePacks;

    public void BuildScroll(IOpenLevelsButtonClickedListener listener, ScrollEventsListener scrollListener, System.Action<List<BundlePackVisualItem>> onBuiltCallback)
    {
        this.listener = listener;
        this.scrollListener = scrollListener;

        StartCoroutine(SpawnBundlesCor(onBuiltCallback));
    }

    IEnumerator SpawnBundlesCor(System.Action<List<BundlePackVisualItem>> onBuiltCallback)
    {
        // Spawning starts one frame later, so the callback never runs inside BuildScroll itself.
        yield return null;

        bundlePacks = new List<BundlePackVisualItem>();
        for (int i = 0; i < DBs.BundlePackInfosDB.BundlePackInfos.Count; i++)
        {
            BundlePackInfo bundlePackInfo = DBs.BundlePackInfosDB.BundlePackInfos[i];
            bundlePacks.Add(CreatePack(i, bundlePackInfo));
        }
        onBuiltCallback(bundlePacks);
    }


    BundlePackVisualItem CreatePack(int packID, BundlePackInfo packInfo)
    {
        BundlePackVisualItem bundlePack = Instantiate(bundlesPackPrefab, scroll.transform).GetComponent<BundlePackVisualItem>();

        // Scale is reset to the prefab's, and position to zero, while the popup and items are set
        // up; the final x is applied after the items.
        bundlePack.transform.localScale = bundlesPackPrefab.transform.localScale;

        if (!PlatformRecognition.IsTV)
        {
            bundlePack.GetComponent<RatioScale>().ForceRefresh();
        }

        bundlePack.transform.localPosition = Vector3.zero;

        GUI_BundlePremiumPopup bundlePremiumPopup = bundlePack.GetComponent<GUI_BundlePremiumPopup>();
        bundlePremiumPopup.SetBundlePackID(packInfo, packID, bundlePack.GetScrollRect(), scroll);

        List<BundleVisualItem> bundleVisuals = new List<BundleVisualItem>();
        for (int i = 0; i < packInfo.BundleInfos.Count; i++)
        {
            BundleInfo bundleInfo = packInfo.BundleInfos[i];
            BundleVisualItem bundleVisualItem = Instantiate(bundlePrefab).GetComponent<BundleVisualItem>();
            bundleVisuals.Add(bundleVisualItem);

            // This is the same database entry as packInfo, since both come from index packID.
            BundlePackInfo brickDataPackInfo = DBs.BundlePackInfosDB.BundlePackInfos[packID];
            BundleColorsInfo bundleColorsInfo = brickDataPackInfo.GetBundleColors(i);

            // Bundle i receives its pack id, its index i, and the name and colours stored for
            // index i in the pack entry.
            bundleVisualItem.Init(
                listener, 
                packID, 
                i, 
                brickDataPackInfo.GetBundleName(i), 
                bundleColorsInfo.NormalFieldsColors, 
                bundleColorsInfo.ProgressBarColor, 
                bundlePack, 
                bundlePack.GetComponent<GUI_BundlePremiumPopup>());

        }

        bundlePack.Init(bundleVisuals, scrollListener);
        // Packs line up along x: with an offset of 1200, pack 3 lands at 3600.
        bundlePack.transform.localPosition = Vector3.right * bundlesPackOffset * packID;

        if (PlatformRecognition.IsTV)
        {
            // The scroll force given to each button depends on how many bundles the pack holds.
            float force = forceProvider_TV.GetForce(packInfo.BundleInfos.Count);
            for (int i = 0; i < bundleVisuals.Count; i++)
            {
                MenuNavigation.ButtonInScrollRect button = bundleVisuals[i].GetComponentInChildren<MenuNavigation.ButtonInScrollRect>();
                button.SetScope();
                button.Init(bundlePack.GetScrollRect(), force);
                MenuNavigation.Navigation navigation = button.GetNavigation();
                // Items are chained in order: the first has no Up link and the last no Down. With
                // 3 items, 0 goes down to 1, 1 goes up to 0 and down to 2, and 2 goes up to 1.
                if (i > 0)
                {
                    navigation.Up = bundleVisuals[i - 1].GetComponentInChildren<MenuNavigation.Button>();
                }
                if(i < bundleVisuals.Count - 1)
                {
                    navigation.Down = bundleVisuals[i + 1].GetComponentInChildren<MenuNavigation.Button>();
                }
            }
            
        }

        return bundlePack;
    }

    public void RemoveScroll()
    {
        // Each pack is cleared before its GameObject is destroyed; the list is emptied afterwards.
        foreach (BundlePackVisualItem item in bundlePacks)
        {
            item.Clear();
            Destroy(item.gameObject);
        }
        bundlePacks.Clear();
    }
}
