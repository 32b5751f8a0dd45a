using MenuNavigation;

/// <summary>
/// Remote focus while the TV bundles screen pages between bundle packs: the focus leaves while the
/// page moves and lands on the pack it stops at, back on the same bundle if it stops where it started.
/// </summary>
public class BundleSelectorScrollController_TV
{
    private BundlePackVisualItem from;
    private int bundle;

    public void OnStartScrolling(BundlePackVisualItem from)
    {
        this.from = from;
        bundle = from.GetScrollRect().GetCurrentActiveBundle_TV();
        NavigationController.Instance.DeactivateCurrent();
    }

    public void AfterScrollingTo(BundlePackVisualItem to)
    {
        if (to == from && bundle >= 0)
        {
            to.GetScrollRect().Activate_TV(bundle);
        }
        else
        {
            to.ActivateAvailable_TV();
        }
    }
}
