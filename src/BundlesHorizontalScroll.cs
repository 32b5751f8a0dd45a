/// <summary>
/// Horizontal pager for bundle packs that ignores pointer down, pointer up and per-frame updates
/// while the in-app store scene is open, otherwise deferring to the base pager.
/// </summary>
public class BundlesHorizontalScroll : AnalogPageScrollCanvas<BundlePackVisualItem>
{
	protected override void OnPointerDown()
	{
		if (InappStoreSceneManager.IsOpen) { return; }
		base.OnPointerDown();
	}

	protected override void OnPointerUp()
	{
		if (InappStoreSceneManager.IsOpen) { return; }
		base.OnPointerUp();
	}

	protected override void Update()
	{
		if (InappStoreSceneManager.IsOpen) { return; }
		base.Update();
	}
}
