/*
 * Vertical scroll of one pack's bundle items that moves every item under the waterfall transform.
 * On TV it moves menu focus to a bundle by index, or reports which bundle has focus.
 * GetCurrentActiveBundle_TV returns an index that Activate_TV later restores.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BundlesPackScrollRect : VerticalScrollAdapter<BundleVisualItem>
{
    [SerializeField]
    private Transform bundlesWaterfall;

    public override void Init(ScrollEventsListener listener, List<BundleVisualItem> objectsInScroll)
    {
        base.Init(listener, objectsInScroll);

        foreach (BundleVisualItem item in objectsInScroll)
        {
            // Passing false for worldPositionStays keeps each item's local position, rotation and
            // scale under the new parent.
            item.transform.SetParent(bundlesWaterfall, false);
        }
    }

    public void Activate_TV(int id)
    {
        // Focus is set, the active element deactivated and focus set again before
        // ActivateOnlyElement; id must be a valid item index.
        Singleton<MenuNavigation.NavigationController>.Instance.Activate(objectsInScroll[id].NavigationButton);
        Singleton<MenuNavigation.NavigationController>.Instance.ActiveElement.Deactivate();
        Singleton<MenuNavigation.NavigationController>.Instance.Activate(objectsInScroll[id].NavigationButton);
        Singleton<MenuNavigation.NavigationController>.Instance.ActivateOnlyElement(objectsInScroll[id].NavigationButton);
    }

    public int GetCurrentActiveBundle_TV()
    {
        // Returns -1 when the focused navigation element isn't any item's button in this scroll.
        BundleVisualItem bundleVisualItem = objectsInScroll.FirstOrDefault(x => x.NavigationButton == Singleton<MenuNavigation.NavigationController>.Instance.ActiveElement);
        if(bundleVisualItem != null)
        {
            return objectsInScroll.IndexOf(bundleVisualItem);
        }
        return -1;
    }
}
