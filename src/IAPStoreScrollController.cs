/*
 * Drives the horizontal store scroll between pages and keeps the header text, the hint and fuel
 * counters and the page dots in step with the current page. Init hands this object to every page,
 * picks and positions the start page, then activates the scroll. The scroll calls back through the
 * listener interface: when scrolling starts, vertical scrolling and input are disabled on all
 * pages; when the scroll passes over or settles on a page, current, the dots and the header are
 * updated. The current field is shared by these callbacks and by the localization refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class IAPStoreScrollController : MonoBehaviour, AnalogPageScrollListener<IAPStorePageController>, ScrollEventsListener
{
    [SerializeField]
    Text headerText;

    [SerializeField]
    IAPStoreHorizontalScroll scroll;
    [SerializeField]
    List<IAPStorePageController> objectsInScroll;

    [SerializeField]
    ScrollPageDots pageDots;

    [SerializeField]
    float oneScrollDistance;

    [SerializeField]
    GameObject hintsCounter;

    [SerializeField]
    GameObject fuelCounter;

    IAPStorePageController current;

    void OnEnable()
    {
        RefreshHeaderOnLocalize();
        // The header is set at once, then again on every language change while enabled.
        LocalizationManager.OnLocalizeEvent += RefreshHeaderOnLocalize;
    }

    void OnDisable()
    {
        LocalizationManager.OnLocalizeEvent -= RefreshHeaderOnLocalize;
    }

    void RefreshHeaderOnLocalize()
    {
        if (current != null)
        {
            RefreshHeader(current);
        }
        else if(!FuelExperiments.IsOn)
        {
            headerText.text = LocHelper.GetString("HINTS");
        }
    }

    public void Init(IAPStorePageType startPage)
    {
        // Pages receive this object as their ScrollEventsListener, the interface whose OnBeginDrag
        // and OnEndDrag below toggle the horizontal scroll.
        foreach (var x in objectsInScroll)
        {
            x.Init(this);
        }

        bool shouldStartInEditMode = false;
        if (PlatformRecognition.IsTV)
        {
            shouldStartInEditMode = true;
        }

        var startPageIndex = 0;
        try
        {
            // If no page matches, IndexOf returns -1, not an exception, so the first page is taken.
            startPageIndex = Mathf.Max(0, objectsInScroll.IndexOf(objectsInScroll.FirstOrDefault(x => x.PageType == startPage)));
        }
        catch (Exception)
        {
            startPageIndex = 0;
        }

        // objectsInScroll must not be empty; index 0 is used when the requested page type is
        // absent.
        current = objectsInScroll[startPageIndex];
        Vector3 currentPos = current.transform.localPosition;

        scroll.Init(this, (Vector3.right * oneScrollDistance), true, shouldStartInEditMode);
        // Moving the scroll by the start page's negative x brings that page to the scroll's
        // origin; a page at x 1200 puts the scroll at -1200.
        scroll.transform.localPosition = scroll.transform.localPosition.ChangeX(-currentPos.x);
        scroll.SetNewContent(objectsInScroll.Count, current, startPageIndex, -currentPos);
        scroll.SetAsCurrent(current, startPageIndex, -currentPos);
        scroll.Activate();

        pageDots.Display(startPageIndex, objectsInScroll.Count, objectsInScroll.Count);
        RefreshHeader(current);
    }
    
    public void Disable()
    {
        scroll.enabled = false;
        scroll.Deactivate();
        pageDots.gameObject.SetActive(false);
    }

    void AnalogPageScrollListener<IAPStorePageController>.OnStartScrolling()
    {
        objectsInScroll.ForEach((x)=> { x.IAPStorePage.DisableScrolling(); });
        DisableItems();
    }

    void AnalogPageScrollListener<IAPStorePageController>.OnStartAutoscrollingTo(IAPStorePageController currentObject)
    {
        
    }

    void AnalogPageScrollListener<IAPStorePageController>.AfterScrollingTo(IAPStorePageController current)
    {
        this.current = current;
        objectsInScroll.ForEach((x)=> { x.IAPStorePage.EnableScrolling(); });
        EnableItems();

        int realIndex = objectsInScroll.IndexOf(current);
        pageDots.Refresh(realIndex, objectsInScroll.Count);
        RefreshHeader(current);
    }

    void RefreshHeader(IAPStorePageController current)
    {
        // Any type other than Hints gets the BRUSHES title; each counter shows only on its own
        // page type.
        headerText.text = current.PageType == IAPStorePageType.Hints ? LocHelper.GetString("HINTS") : LocHelper.GetString("BRUSHES");
        hintsCounter.SetActive(current.PageType == IAPStorePageType.Hints);
        fuelCounter.SetActive(current.PageType == IAPStorePageType.Fuel);
    }

    void AnalogPageScrollListener<IAPStorePageController>.RemoveObjects(List<IAPStorePageController> objectsToRemove)
    {
        
    }

    void AnalogPageScrollListener<IAPStorePageController>.Activate(IAPStorePageController t, Vector3 vector3)
    {
        
    }

    void AnalogPageScrollListener<IAPStorePageController>.OnScrollingAbove(IAPStorePageController temp)
    {
        this.current = temp;
        pageDots.Refresh(objectsInScroll.IndexOf(temp), objectsInScroll.Count);
        RefreshHeader(temp);
    }

    IAPStorePageController AnalogPageScrollListener<IAPStorePageController>.GetObject(int index)
    {
        return objectsInScroll[index];
    }

    public void DisableItems()
    {
        objectsInScroll.ForEach((x)=>{ x.IAPStorePage.DisableInput(); });
    }

    void EnableItems()
    {
        objectsInScroll.ForEach((x)=>{ x.IAPStorePage.EnableInput(); });
    }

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
}
