/*
 * Store purchase tests. OpenStore builds the globals, loads the store scene and opens it on the
 * hints page; items and popups are reached through private fields by name.
 * BillingHost.AllowNextPurchase lets the next buy succeed, so a test that skips it sees the
 * failure path. Dispose clears the static IsOpen flag, which would otherwise carry into the next
 * test.
 */
using EngineStandIn;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    public override void Dispose()
    {
        InappStoreSceneManager.IsOpen = false;
        base.Dispose();
    }

    static GameObject OpenStore()
    {
        StoreWorld.Globals();
        Host.Step(3);
        GameObject store = StoreWorld.StoreScene();
        // Init gets a null first argument, true, and the hints page, and two steps run before any
        // item is used.
        store.GetComponent<InappStoreSceneManager>().Init(null, true, IAPStorePageType.Hints);
        Host.Step(2);
        return store;
    }

    static bool Shown(GUI_OnInappBoughtPopup popup, string state)
    {
        return ((GameObject)StoreWorld.Get(popup, state)).activeSelf;
    }

    [Fact]
    public void UnpaidHintPackGrantsNothingAndShowsTheError()
    {
        GameObject store = OpenStore();
        int hints = PrefsDataFacade.Instance.GetHintsCount();
        InAppItemController item = StoreWorld.StoreItem(store, IAPProduct.HintPack2);

        // The popup shows its loading state at once. With no purchase allowed, the steps end on
        // the error object, with no hints added and no purchase recorded.
        item.OnBuyInappBButtonClicked();
        var popup = (GUI_OnInappBoughtPopup)StoreWorld.Get(item, "popup");
        Assert.True(Shown(popup, "loadingObject"));
        Host.Step(3);

        Assert.True(Shown(popup, "errorObject"));
        Assert.Equal(hints, PrefsDataFacade.Instance.GetHintsCount());
        Assert.False(PrefsDataFacade.Instance.WasIAPBought(IAPProduct.HintPack2));
    }
    [Fact]
    public void PaidHintPackAddsTheHintsOnceAndReportsThePurchase()
    {
        GameObject store = OpenStore();
        int hints = PrefsDataFacade.Instance.GetHintsCount();
        int reported = 0;
        System.Action onPurchased = () => reported++;
        // The handler is removed in finally, so the static event holds nothing from this test even
        // when an assert fails.
        IAPManager.OnPurchased += onPurchased;
        try
        {
            BillingHost.AllowNextPurchase();
            InAppItemController item = StoreWorld.StoreItem(store, IAPProduct.HintPack2);
            item.OnBuyInappBButtonClicked();
            Host.Step(5);

            Assert.Equal(hints + MonetizationExperiments.HintPack2Hints, PrefsDataFacade.Instance.GetHintsCount());
            Assert.True(Shown((GUI_OnInappBoughtPopup)StoreWorld.Get(item, "popup"), "successObject"));
            Assert.Equal(1, reported);
            Assert.Contains(EngineStandIn.PluginRecords.Hits, h => h.Action == "InApp");
            // Owned stays empty for the hint pack, whereas the premium pack test finds its sku
            // there.
            Assert.Empty(BillingHost.Owned);
            Assert.Empty(Host.Errors);
        }
        finally
        {
            IAPManager.OnPurchased -= onPurchased;
        }
    }

    [Fact]
    public void BuyingPremiumPack1OpensThePremiumPack()
    {
        OpenStore();
        // Finds the premium pack sold as PremiumPack1; FindIndex gives -1 if none matches.
        int pack = DBs.BundlePackInfosDB.BundlePackInfos.FindIndex(p => p.IsPremium && p.IapProduct == IAPProduct.PremiumPack1);
        BundleVisualItem entry = StoreWorld.BundleEntry(pack, 0, out GUI_BundlePremiumPopup popup);
        var adjuster = StoreWorld.Get(entry, "visualAdjuster");
        GameObject locked = ((System.Collections.Generic.List<GameObject>)StoreWorld.Get(adjuster, "lockedObjects"))[0];
        GameObject premium = popup.PremiumObject;
        // The premium popup is closed first, so the test starts from the locked entry; clicking
        // the entry opens it again.
        popup.OnClosePremiumPopupButtonClicked();
        Assert.True(locked.activeSelf);

        entry.OnButtonClick();
        Assert.True(premium.activeSelf);
        BillingHost.AllowNextPurchase();
        ((InAppItemController)StoreWorld.Get(popup, "inAppItemController")).OnBuyInappBButtonClicked();
        Host.Step(5);

        Assert.True(PrefsDataFacade.Instance.WasIAPBought(IAPProduct.PremiumPack1));
        Assert.False(locked.activeSelf);
        Assert.False(premium.activeSelf);
        Assert.Contains("sku.premiumpack1", BillingHost.Owned);
    }
    [Fact]
    public void OutOfHintsTheHintButtonOpensTheStoreOnTheHintsPageAndUnlimitedHintsNeedNone()
    {
        var scene = LevelsScene.Open();
        StoreWorld.StoreLoads(scene.Scenes);
        StoreWorld.StartLevel(scene, 0, 1);
        // Removing the full count leaves zero hints, and AfterLevelSpawned(true) runs before the
        // hint button is pressed.
        PrefsDataFacade.Instance.RemoveHints(PrefsDataFacade.Instance.GetHintsCount());
        scene.Director.AfterLevelSpawned(true);

        scene.Director.OnHintButtonClick();
        LevelsScene.RunUntil(() => InappStoreSceneManager.IsOpen);
        var scroll = Object.FindObjectsOfType<IAPStoreScrollController>()[0];
        Assert.Equal(IAPStorePageType.Hints, ((IAPStorePageController)StoreWorld.Get(scroll, "current")).PageType);

        StoreWorld.Buy(IAPProduct.UnlimitedHints);
        scene.Director.OnHintButtonClick();
        // The two HintUsed hits record the out-of-hints press and the press after unlimited hints
        // were bought, in that order.
        Assert.Equal(new[] { "out", "unlimited" }, StoreWorld.Hits("Economy", "HintUsed"));
    }
}
