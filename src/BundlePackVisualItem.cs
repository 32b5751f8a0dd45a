/*
 * Holds the scrolling list of bundle entries for one bundle pack, together with its locked-bundle
 * and premium popups. Init must run before the other methods: it stores the entries and the scroll
 * listener, passes both to the scroll rect, and gives the locked popup a close callback. Entries
 * reach this object through the LockedBundlePopupManager interface to open the locked popup. Input
 * toggling, visibility and TV focus are forwarded to the scroll rect, the popups and the canvas.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MenuNavigation;

public class BundlePackVisualItem : MonoBehaviour, LockedBundlePopupManager
{
    [SerializeField]
    private BundlesPackScrollRect scrollRect;

    [SerializeField]
    private GUI_BundleLockedPopup bundleLockedPopup;

    [SerializeField]
    private GUI_BundlePremiumPopup premiumPopup;

    [SerializeField]
    private Canvas subCanvas;

    [SerializeField]
    private GraphicRaycaster graphicRayvaster;

    [SerializeField]
    private BundlesSpecialOfferManager specialOfferManager;

    [SerializeField]
    private List<BackButtonSupport> backButtons;

    [System.Serializable]
    private class TransformState
    {
        public Vector3 position;
        public Vector2 sizeDelta;
    }

    private ScrollEventsListener listener;
    private List<BundleVisualItem> items;

    public GUI_BundlePremiumPopup PremiumPopup { get { return premiumPopup; } }

    public void Init(List<BundleVisualItem> items, ScrollEventsListener listener)
    {
        this.items = items;
        this.listener = listener;
        this.scrollRect.Init(listener, items);
        this.bundleLockedPopup.Init(CloseLockedBundlePopup);
    }

    public void Clear()
    {
        foreach (var item in items)
        {
            item.Clear();
        }
    }

    public int GetBundlesCount()
    {
        return scrollRect.GetObjectsCount();
    }

    public List<BackButtonSupport> GetBackButtons()
    {
        return backButtons;
    }

    public BundleVisualItem GetBundleVisualItem(int bundleID)
    {
        // Linear search by ID; returns null when no entry matches.
        return items.Find(x => x.GetBundleID() == bundleID);
    }

    public void DisableInput()
    {
        scrollRect.DisableInput();
        premiumPopup.DisableBuyButton();
    }

    public void EnableInput()
    {
        scrollRect.EnableInput();
        premiumPopup.EnableBuyButton();
    }

    public void SetVisible(bool visible)
    {
        // On TV the canvas and raycaster are left as they are, so visibility requests have no
        // effect there.
        if (!PlatformRecognition.IsTV)
        {
            subCanvas.enabled = visible;
            graphicRayvaster.enabled = visible;
        }
    }

    public void ActivateAvailable_TV()
    {
        // TV focus goes to the premium popup's container while that popup is shown, and otherwise
        // to the in-app offer button.
        if (PremiumPopup.PremiumObject.activeInHierarchy)
        {
            Singleton<NavigationController>.Instance.Activate(PremiumPopup.PremiumObject.GetComponent<ContainerScope>());
        }
        else
        {
            Singleton<NavigationController>.Instance.Activate(PremiumPopup.InappOfferButton);
        }
    }

    public BundlesPackScrollRect GetScrollRect()
    {
        return scrollRect;
    }

    public void ShowLockedBundlePopup()
    {
        // Moving to the last sibling draws this object above its siblings. The listener gets a
        // begin-drag now and the matching end-drag when the popup closes.
        transform.SetAsLastSibling();
        bundleLockedPopup.Show();
        listener.OnBeginDrag();
    }

    public void OnBundlesSceneOpened()
    {
        specialOfferManager.OnBundlesSceneOpened();
    }

    private void CloseLockedBundlePopup()
    {
        listener.OnEndDrag();
    }
}
