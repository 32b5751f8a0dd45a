/*
 * Controls a premium overlay for one bundle pack. SetBundlePackID stores the pack, fills in its
 * name and two-decimal price, hands its in-app product to the item controller, and then subscribes
 * to purchase notifications. Refresh shows premiumObject only while three things hold: the pack is
 * premium, its product has not been bought, and the popup is flagged open. The close and show
 * calls set that flag and refresh, and a purchase of this pack's product refreshes it too. The buy
 * buttons are enabled or disabled together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GUI_BundlePremiumPopup : MonoBehaviour, PremiumPopupShower {
    #region Properties
    [SerializeField]
    private GameObject premiumObject;

    [SerializeField]
    private Text priceText;

    [SerializeField]
    private GUI_OnInappBoughtPopup onInappBoughtPopup;

    [SerializeField]
    private List<Button> buyButtons;

    public MenuNavigation.ClickableElement InappOfferButton {
        get {
            return inappOfferButton;
        }
    }

    [SerializeField]
    private Text packName;

    [SerializeField]
    private InAppItemController inAppItemController;
    #endregion

    #region TV
    [Header("TV")]
    [SerializeField]
    MenuNavigation.ClickableElement inappOfferButton;

    public GameObject PremiumObject {
        get {
            return premiumObject;
        }
    }

    /// <summary>
    /// Starts true so the first Refresh after setup shows the overlay, unless the pack is already
    /// bought or is not premium.
    /// </summary>
    bool isPopupOpened = true;
    #endregion

    bool isPremium;
    bool initialized;
    int bundlePackID;
    IAPProduct iapProduct;
    BundlesPackScrollRect rect;
    BundlePackInfo bundlePackInfo;

    #region Sys
    void OnEnable() {
        I2.Loc.LocalizationManager.OnLocalizeEvent += OnLocalize;
    }

    void OnDisable() {
        I2.Loc.LocalizationManager.OnLocalizeEvent -= OnLocalize;
    }

    void OnLocalize() {
        SetPackName();
    }

    #region API
    public void SetBundlePackID(BundlePackInfo bundlePackInfo, int bundlePackID, BundlesPackScrollRect rect, ActivationControl scrollActivationControl) {
        this.bundlePackInfo = bundlePackInfo;
        this.rect = rect;
        this.bundlePackID = bundlePackID;
        SetPackName();
        onInappBoughtPopup.SetScrollActivationControll(scrollActivationControl);
        isPremium = DBs.BundlePackInfosDB.BundlePackInfos[bundlePackID].IsPremium;

        BundlePackInfo packInfo = DBs.BundlePackInfosDB.BundlePackInfos[bundlePackID];
        // Formats to two decimals; for example, 4.5 becomes "4.50".
        priceText.text = string.Format("{0:0.00}", packInfo.PremiumPrice);

        iapProduct = packInfo.IapProduct;
        inAppItemController.SetProduct(iapProduct);

        // Refresh does nothing until this is set, because before SetBundlePackID there is no pack
        // id to look up.
        initialized = true;
        Refresh();

        PrefsDataFacade.Instance.OnIAPProductBought += OnIAPProductBought;
    }

    void SetPackName() {
        if (bundlePackInfo != null)
        {
            packName.text = bundlePackInfo.Name;
        }
    }

    public void OnClosePremiumPopupButtonClicked() {
        isPopupOpened = false;
        Refresh();
    }

    public void ShowPremiumPopup() {
        isPopupOpened = true;
        Refresh();
    }

    public void DisableBuyButton() {
        buyButtons.ForEach(x => x.interactable = false);
    }

    public void EnableBuyButton() {
        buyButtons.ForEach(x => x.interactable = true);
    }
    #endregion

    void OnDestroy() {
        PrefsDataFacade.Instance.OnIAPProductBought -= OnIAPProductBought;
    }

    void OnIAPProductBought(IAPProduct product) {
        // Only a purchase of this pack's own product triggers a refresh, and only for premium
        // packs, since a non-premium overlay is already hidden.
        if (product == iapProduct && isPremium) {
            Refresh();
        }
    }

    void Refresh() {
        if (initialized) {
            IAPProduct iapProductInThisPopup = DBs.BundlePackInfosDB.BundlePackInfos[bundlePackID].IapProduct;
            bool wasProductBoughtInThisPopup = PrefsDataFacade.Instance.WasIAPBought(iapProductInThisPopup);
            // Traced cases: a non-premium pack counts as bought and hides the overlay; a premium
            // pack with an unbought product stays visible while isPopupOpened is true.
            bool premiumBought = !isPremium || wasProductBoughtInThisPopup;
            bool premiumVisible = !premiumBought;
            premiumObject.SetActive(premiumVisible && isPopupOpened);
        }
    }
    #endregion
}
