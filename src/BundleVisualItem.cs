/*
 * Drives one entry in the bundle list. It reads the bundle's data from the database, configures
 * the variant, difficulty and fuel-cost widgets, and routes clicks. A click opens the premium
 * popup when the pack is premium and not bought. It opens the locked popup when the bundle is
 * lockable and the previous bundle is not completed, and otherwise tells the listener to open the
 * levels. Init subscribes to a purchase event and to the bundles-opened event, and Clear must be
 * called to remove both subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;
using MenuNavigation;
using System.Collections.Generic;

public class BundleVisualItem : MonoBehaviour, InputEnableChangeable
{
    [SerializeField]
    private UnityEngine.UI.Button button;

    [SerializeField]
    private ButtonInScrollRect navigationButton;

    [SerializeField]
    private BundleVisualItemVariantAdjuster visualAdjuster;

    [SerializeField]
    private GUI_BundleDifficulty difficultyAdjuster;

    [SerializeField]
    private GUI_BundleEntryFuelCost fuelCostController;

    private int bundlePackID;
    private int bundleID;
    private bool isPremiumPack;
    private bool isLockable;

    private IAPProduct premiumPackIAPProduct;

    private IOpenLevelsButtonClickedListener listener;
    private LockedBundlePopupManager lockedBundlePopupManager;
    private PremiumPopupShower premiumPopupShower;

    public ButtonInScrollRect NavigationButton { get { return navigationButton; } }

    public void Init(
        IOpenLevelsButtonClickedListener listener, 
        int bundlePackID, 
        int bundleID, 
        string name, 
        List<Color> colors,
        Color progressBarColor,
        LockedBundlePopupManager lockedBundlePopupManager,
        PremiumPopupShower premiumPopupShower)
    {
        // The IDs are used directly as indexes into the pack and bundle collections.
        BundlePackInfo bundlePackInfo = DBs.BundlePackInfosDB.BundlePackInfos[bundlePackID];
        BundleInfo bundleInfo = bundlePackInfo.BundleInfos[bundleID];

        this.listener = listener;
        this.bundlePackID = bundlePackID;
        this.bundleID = bundleID;
        this.lockedBundlePopupManager = lockedBundlePopupManager;
        this.premiumPopupShower = premiumPopupShower;
        this.isPremiumPack = bundlePackInfo.IsPremium;
        this.premiumPackIAPProduct = bundlePackInfo.IapProduct;
        this.isLockable = bundleInfo.IsLockable;

        visualAdjuster.Init(bundleInfo, colors, fuelCostController, progressBarColor, isLockable, isPremiumPack);
        difficultyAdjuster.Init(bundleInfo.LevelsInfo);
        fuelCostController.Init(bundleInfo.LevelsInfo.FuelCost);

        Refresh();

        Singleton<PrefsDataFacade>.Instance.OnIAPProductBought += OnIAPProductBought;
        BundlesSceneManager.OnBundlesOpened += Refresh;
    }

    public void Clear()
    {
        Singleton<PrefsDataFacade>.Instance.OnIAPProductBought -= OnIAPProductBought;
        BundlesSceneManager.OnBundlesOpened -= Refresh;
    }

    public void OnButtonClick()
    {
        OnButtonClick(false);
    }

    /// <summary>
    /// The premium check comes first, so an unbought premium bundle shows the premium popup even
    /// when it is also locked. skip is passed through unchanged to the listener.
    /// </summary>
    public void OnButtonClick(bool skip)
    {
        if (IsLockedByPremium())
        {
            premiumPopupShower.ShowPremiumPopup();
        }
        else if(isLockable == true && !IsUnlockedByPrevious())
        {
            lockedBundlePopupManager.ShowLockedBundlePopup();
        }
        else
        {
            listener.OnOpenLevelsButtonClicked(bundlePackID, bundleID, skip);
        }
    }

    private void OnIAPProductBought(IAPProduct product)
    {
        // Purchases of other products are ignored; only buying this pack's product refreshes the
        // entry.
        if (isPremiumPack && product == this.premiumPackIAPProduct)
        {
            Refresh();
        }
    }

    private void Refresh()
    {
        // Adding one turns the highest-level value into a completed count, so a stored 4 becomes 5
        // of the bundle's levels.
        int completedLevels = Singleton<PrefsDataFacade>.Instance.GetHighestLevelInBundle(bundlePackID, bundleID) + 1;
        int totalLevels = DBs.BundlePackInfosDB.BundlePackInfos[bundlePackID].BundleInfos[bundleID].LevelsInfo.Levels.Count;

        visualAdjuster.AdjustVariant(
            IsUnlockedByPrevious(), 
            completedLevels, 
            totalLevels, 
            Singleton<PrefsDataFacade>.Instance.WasIAPBought(premiumPackIAPProduct));
    }

    private bool IsUnlockedByPrevious()
    {
        // The first bundle (ID 0) has no predecessor and counts as unlocked; bundle 3 unlocks once
        // bundle 2 is completed.
        return bundleID > 0 ? Singleton<PrefsDataFacade>.Instance.IsBundleCompleted(bundlePackID, bundleID - 1) : true;
    }

    private bool IsLockedByPremium()
    {
        // The purchase state is read on every call rather than cached, so a purchase made after
        // Init is seen.
        IAPProduct premiumPackProduct = DBs.BundlePackInfosDB.BundlePackInfos[bundlePackID].IapProduct;
        bool wasPackBought = Singleton<PrefsDataFacade>.Instance.WasIAPBought(premiumPackProduct);
        return isPremiumPack && !wasPackBought;
    }

    #region InputEnableChangeable realization
    public void DisableInput()
    {
        button.interactable = false;
    }

    public void EnableInput()
    {
        button.interactable = true;
    }
    #endregion

    public int GetBundleID()
    {
        return bundleID;
    }
}
