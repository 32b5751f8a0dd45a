/// <summary>
/// Remote focus while the TV bundles screen pages between bundle packs.
/// </summary>
public class BundleSelectorScrollController_TV
{
    public void OnStartScrolling(BundlePackVisualItem from)
    {
        throw new System.NotImplementedException();
    }

    public void AfterScrollingTo(BundlePackVisualItem to)
    {
        throw new System.NotImplementedException();
    }
}
