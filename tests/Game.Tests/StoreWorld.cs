using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JalvoVio;
using JalvoVio.Internal.IAP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds what the store, ads and fuel jobs need, as the global prefabs and the store scene would:
/// remote config, the monetization singletons, the IAP object (Android store through the billing
/// stand-in) and the in-app store scene.
/// </summary>
public static class StoreWorld
{
    public const string FuelVariant = "{\"strof\":60,\"mv\":10,\"mvii\":5,\"vfa\":2,\"bcfa\":3,\"fp1\":20,\"fp2\":50,\"fp3\":100,\"fp4\":200}";

    /// <summary>
    /// Writes the remote config file; fuel mode on or off, plus any extra key/value pairs.
    /// </summary>
    public static void Settings(bool fuelOn, params (string key, object value)[] extra)
    {
        var values = new Dictionary<string, object>
        {
            ["FuelModeEnable"] = fuelOn ? "true-100" : "false-100",
            ["FuelMonetizationSettings"] = "[{\"p\":100,\"vid\":\"f1\",\"data\":" + FuelVariant + "}]",
        };
        foreach (var (key, value) in extra)
        {
            values[key] = value;
        }
        RemoteConfigWorld.Remote(System.Text.Json.JsonSerializer.Serialize(values));
    }

    /// <summary>
    /// The global singletons, woken in the prefab order.
    /// </summary>
    public static void Globals(bool fuelOn = false, params (string key, object value)[] settings)
    {
        Settings(fuelOn, settings);
        Progress();
        GameObject ca = Inactive("CA");
        ca.AddComponent<GoogleAnalyticsV4>();
        ca.AddComponent<SelbeDor.CA>();
        ca.AddComponent(typeof(CAHelper).Assembly.GetType("SelbeDor.MicroAnalytics.MicroAnalytics"));
        ca.AddComponent(typeof(CAHelper).Assembly.GetType("SelbeDor.MicroAnalytics.EventUploader"));
        ca.SetActive(true);
        Global<FuelManager>();
        Global<SoundManager>();
        Global<CAHelper>();
        Global<LocalNotificationAdapter>();
        Global<NetworkChecker>().enabled = false;
        Global<AdAdapter>(("unityAdsAndroid", AdsConfig("gameId", "video", "rewardedVideo")));
        IapObject();
    }

    /// <summary>
    /// The singletons the saved progress and the level data rest on, woken in the prefab order.
    /// </summary>
    public static void Progress()
    {
        Global<GoogleTagManagerPlugin>();
        Global<MonetizationExperiments>(("variant", new MonetizationExperiments.Variant()));
        Global<PrefsDataFacade>();
        Global<FuelExperiments>(("variant", new FuelExperiments.Variant()));
        Global<LevelsExperiments>();
        Global<ComboLevelsExperiment>();
    }

    /// <summary>
    /// A purchase the test lets through the billing stand-in, made as a store button makes it.
    /// </summary>
    public static void Buy(IAPProduct product)
    {
        EngineStandIn.BillingHost.AllowNextPurchase();
        IAPManager.Instance.BuyProduct(product, () => { }, () => { }, () => { });
        EngineStandIn.Host.Step(5);
    }

    /// <summary>
    /// The IAP object: IAPManager with ProductManager, ProductStoreManager (store id per product)
    /// and the Android store adapter.
    /// </summary>
    public static GameObject IapObject()
    {
        GameObject go = Inactive("IAP");
        FirstScene.Prefab(go, typeof(IAPManager), null);
        go.SetActive(true);
        return go;
    }

    static object AdsConfig(string id, string staticPlacement, string rewardedPlacement)
    {
        Type t = typeof(AdAdapter).GetNestedType("UnityAdsConfig", BindingFlags.NonPublic);
        object config = Activator.CreateInstance(t);
        Set(config, ("id", id), ("staticPlacement", staticPlacement), ("rewardedPlacement", rewardedPlacement));
        return config;
    }

    public static T Global<T>(params (string field, object value)[] fields) where T : Component
    {
        GameObject go = Inactive(typeof(T).Name);
        T c = Set(go.AddComponent<T>(), fields);
        go.SetActive(true);
        return c;
    }

    public static GameObject Inactive(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.SetActive(true);
        }
        return go;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static T Add<T>(GameObject parent, string name, params (string field, object value)[] fields) where T : Component
    {
        return Set(Child(parent, name).AddComponent<T>(), fields);
    }

    public static T Set<T>(T target, params (string field, object value)[] fields)
    {
        foreach (var (name, value) in fields)
        {
            LevelsScene.Set(target, name, value);
        }
        return target;
    }

    public static object Get(object target, string name) => LevelsScene.Field(target, name);

    /// <summary>
    /// The purchase popup of a store item, with its state objects.
    /// </summary>
    public static GUI_OnInappBoughtPopup Popup(GameObject parent)
    {
        GameObject root = Child(parent, "Popup");
        return Add<GUI_OnInappBoughtPopup>(root, "OnInappBoughtPopup",
            ("holder", Child(root, "Holder")), ("successObject", Child(root, "Success")),
            ("errorObject", Child(root, "Error")), ("loadingObject", Child(root, "Loading")),
            ("boughtItemText1", Add<Text>(root, "Text1")), ("boughtItemText2", Add<Text>(root, "Text2")),
            ("errorText", Add<Text>(root, "ErrorText")));
    }

    /// <summary>
    /// A store item: its buy button and its purchase popup.
    /// </summary>
    public static InAppItemController Item(GameObject parent, IAPProduct product)
    {
        GameObject go = Child(parent, product.ToString());
        Add<IAPStoreScrollEntry>(go, "Entry", ("button", Add<Button>(go, "Button")));
        return Set(go.AddComponent<InAppItemController>(), ("product", product), ("popup", Popup(go)));
    }

    /// <summary>
    /// The in-app store scene (InappStoreSceneInitializer + InappStoreSceneManager): a hints page
    /// and a fuel page with one item per product of each, built inactive and then woken.
    /// </summary>
    public static GameObject StoreScene()
    {
        GameObject root = Inactive("InappStoreScene");
        var fuelIndicator = Add<GUI_FuelIndicator>(root, "FuelIndicator",
            ("fuelCounterText", Add<Text>(root, "FuelText")), ("timeLeftText", Add<Text>(root, "TimeText")),
            ("progressBarImage", Add<Image>(root, "Progress")), ("timeLeftHolder", Child(root, "TimeLeft")),
            ("normalCounter", Child(root, "Normal")), ("endlessCounter", Child(root, "Endless")),
            ("buttonArea", Child(root, "ButtonArea")), ("countingAnimation", Add<CountingAnimation>(root, "Counting")));
        var hintsOffer = Add<TV_HintsOffer>(root, "HintsOffer", ("descriptionPopup", Child(root, "Description")),
            ("timer", Add<Text>(root, "Timer")), ("timerObject", Child(root, "TimerObject")),
            ("hintsReadyObject", Child(root, "HintsReady")), ("hintsReadyText", Add<Text>(root, "HintsReadyText")));
        var builder = Add<InappStoreSceneBuilder>(root, "Builder", ("gridLayout", Add<GridLayoutGroup>(root, "Grid")),
            ("hintsOffer", hintsOffer), ("fuelIndicator", fuelIndicator));

        GameObject scrollGo = Child(root, "Scroll");
        var pages = new List<IAPStorePageController>();
        foreach (IAPStorePageType type in new[] { IAPStorePageType.Hints, IAPStorePageType.Fuel })
        {
            GameObject page = Child(scrollGo, type + "Page");
            var list = page.AddComponent<IAPStorePage>();
            foreach (IAPProduct p in Enum.GetValues(typeof(IAPProduct)))
            {
                if (p.ToString().StartsWith(type == IAPStorePageType.Hints ? "Hint" : "Fuel") || (type == IAPStorePageType.Hints && p == IAPProduct.UnlimitedHints)
                    || (type == IAPStorePageType.Fuel && p == IAPProduct.UnlimitedFuel))
                {
                    Item(page, p);
                }
            }
            pages.Add(Set(page.AddComponent<IAPStorePageController>(), ("pageType", type), ("iapStorePage", list)));
        }
        GameObject dotPrefab = Inactive("Dot");
        Set(dotPrefab.AddComponent<ScrollDot>(), ("dot", Add<Image>(dotPrefab, "Image")), ("activeObject", Child(dotPrefab, "Active")));
        var scroll = Set(scrollGo.AddComponent<IAPStoreHorizontalScroll>(), ("scrollingCurve", new AnimationCurve()), ("referenceDPI", 320));
        var scrollController = Add<IAPStoreScrollController>(root, "ScrollController", ("headerText", Add<Text>(root, "Header")),
            ("scroll", scroll), ("objectsInScroll", pages), ("oneScrollDistance", 1000f),
            ("pageDots", Add<ScrollPageDots>(root, "Dots", ("scrollDotPrefab", dotPrefab))),
            ("hintsCounter", Child(root, "HintsCounter")), ("fuelCounter", Child(root, "FuelCounter")));
        var manager = Set(root.AddComponent<InappStoreSceneManager>(), ("storeBuilder", builder), ("scrollController", scrollController),
            ("rewardedVideoHints", Child(root, "VideoHints")), ("rewardedVideoFuel", Child(root, "VideoFuel")));
        Set(root.AddComponent<InappStoreSceneInitializer>(), ("manager", manager));
        root.SetActive(true);
        return root;
    }

    public static InAppItemController StoreItem(GameObject store, IAPProduct product)
    {
        return store.GetComponentsInChildren<InAppItemController>(true).First(x => (IAPProduct)Get(x, "product") == product);
    }
    /// <summary>
    /// A bundles-screen entry of the given bundle and the premium popup of its pack (as the bundles
    /// scene builds them), the entry's premium button showing that popup.
    /// </summary>
    public static BundleVisualItem BundleEntry(int pack, int bundle, out GUI_BundlePremiumPopup premiumPopup)
    {
        GameObject root = Inactive("Bundles");
        GameObject popupGo = Child(root, "PremiumPopup");
        premiumPopup = Set(popupGo.AddComponent<GUI_BundlePremiumPopup>(), ("premiumObject", Child(popupGo, "Premium")),
            ("priceText", Add<Text>(popupGo, "Price")), ("onInappBoughtPopup", Popup(popupGo)),
            ("buyButtons", new List<Button> { Add<Button>(popupGo, "Buy") }), ("packName", Add<Text>(popupGo, "Name")),
            ("inAppItemController", Item(popupGo, IAPProduct.HintPack1)));
        GameObject itemGo = Child(root, "BundleEntry");
        var cost = Add<GUI_BundleEntryFuelCost>(itemGo, "Cost", ("holder", Child(itemGo, "CostHolder")), ("costText", Add<Text>(itemGo, "CostText")));
        var adjuster = Add<BundleVisualItemVariantAdjuster>(itemGo, "Adjuster", ("bundleNameText", Add<Text>(itemGo, "Name")),
            ("colorPalettes", Activator.CreateInstance(typeof(List<>).MakeGenericType(typeof(BundleVisualItemVariantAdjuster).GetNestedType("ImageList", BindingFlags.NonPublic)))), ("progressText", Add<Text>(itemGo, "Progress")),
            ("completedBundleObject", Child(itemGo, "Completed")), ("uncompletedBundleObject", Child(itemGo, "Uncompleted")),
            ("progressBarMask", Child(itemGo, "Mask").transform), ("lockedObjects", new List<GameObject> { Child(itemGo, "Locked") }),
            ("unlockedObjects", new List<GameObject> { Child(itemGo, "Unlocked") }), ("progressBar", Add<Image>(itemGo, "Bar")),
            ("positionOffsetApplier", Add<PositionOffsetApplier>(itemGo, "Offset")));
        var item = Set(itemGo.AddComponent<BundleVisualItem>(), ("button", Add<Button>(itemGo, "Button")), ("visualAdjuster", adjuster),
            ("difficultyAdjuster", Add<GUI_BundleDifficulty>(itemGo, "Difficulty", ("dots", new List<Image>()))), ("fuelCostController", cost));
        root.SetActive(true);
        BundlePackInfo info = DBs.BundlePackInfosDB.BundlePackInfos[pack];
        premiumPopup.SetBundlePackID(info, pack, null, null);
        item.Init(null, pack, bundle, "", new List<Color>(), Color.white, null, premiumPopup);
        return item;
    }
    /// <summary>
    /// Lets the first scene's director load the store scene: its SceneLoader, and the store
    /// scene built when the load asks for it.
    /// </summary>
    public static void StoreLoads(ScenesDirector scenes)
    {
        GenericSceneInitializer<InappStoreSceneInitializer, IInappStoreSceneDirector, InappStoreSceneManager>.OnEnter = a => { };
        InappStoreSceneManager.IsOpen = false;
        Set(scenes, ("sceneLoader", Global<SceneLoader>()));
        EngineStandIn.Host.SceneLoading = (scene, mode) =>
        {
            if (scene == SceneNames.INAPP_STORE_SCENE)
            {
                StoreScene();
            }
        };
    }

    /// <summary>
    /// Opens bundle (pack, bundle) on its first level, as the bundles screen does, and waits for the
    /// level to start (GameDirector.AfterLevelSpawned); where the gallery's start chain does not get
    /// there, starts it as the gallery does when the start animation ends.
    /// </summary>
    public static Level StartLevel(LevelsScene scene, int pack, int bundle)
    {
        scene.Director.OnOpenLevelsScene(pack, bundle);
        scene.Director.SkipToGallery();
        for (int i = 0; i < 300 && !DeviceStoredData.PlayedGameInThisSession; i++)
        {
            EngineStandIn.Host.Step();
        }
        if (!DeviceStoredData.PlayedGameInThisSession)
        {
            scene.Director.AfterLevelSpawned(false);
        }
        return scene.Get<Gallery>().CurrentLevel;
    }

    public static List<string> Hits(string category, string action)
    {
        return EngineStandIn.PluginRecords.Hits.Where(h => h.Category == category && h.Action == action).Select(h => h.Label).ToList();
    }
}
