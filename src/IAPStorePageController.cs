/*
 * Describes one store page: its type, its entries and the vertical page that shows them, which
 * Init connects to a scroll listener.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class IAPStorePageController : MonoBehaviour
{
    [SerializeField]
    IAPStorePageType pageType;

    [SerializeField]
    List<IAPStoreScrollEntry> entries;

    [SerializeField]
    IAPStorePage iapStorePage;

    public IAPStorePageType PageType
    {
        get { return pageType; }
    }

    public List<IAPStoreScrollEntry> Entries
    {
        get
        {
            return entries;
        }
    }

    public IAPStorePage IAPStorePage
    {
        get
        {
            return iapStorePage;
        }
    }

    public void Init(ScrollEventsListener listener)
    {
        iapStorePage.Init(listener, entries);
    }

    private void OnEnable()
    {
        // ExecuteInEditMode makes this run in the editor too, so the serialized list is rebuilt
        // from the child entries on each enable, replacing any manual assignment.
        entries = GetComponentsInChildren<IAPStoreScrollEntry>().ToList();
    }
}
