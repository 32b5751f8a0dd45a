/*
 * Page scroll for level packs that ignores pointer presses, releases and per-frame updates while
 * the in-app store is open.
 */
using UnityEngine;

public class LevelSelectorScroll : AnalogPageScrollWorld<LevelsPack>
{
    protected override void OnPointerDown()
    {
        if (!InappStoreSceneManager.IsOpen)
            base.OnPointerDown();
    }
    protected override void OnPointerUp()
    {
        if (!InappStoreSceneManager.IsOpen)
            base.OnPointerUp();
    }

    protected override void Update()
    {
        if (!InappStoreSceneManager.IsOpen)
            base.Update();
    }
}
