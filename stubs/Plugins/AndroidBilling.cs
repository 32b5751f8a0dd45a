// Stand-in for the Stan's Assets Android billing plugin (AndroidInAppPurchaseManager and its types): not its code; purchases fail as cancelled unless the host lets one through.
using System;
using System.Collections.Generic;
using EngineStandIn;

public static class AndroidInAppPurchaseManager
{
    public static Action<BillingResult> ActionBillingSetupFinished;
    public static Action<BillingResult> ActionProductConsumed;
    public static Action<BillingResult> ActionProductPurchased;
    public static Action<BillingResult> ActionRetrieveProducsFinished;

    private static AN_InAppClient client;

    public static AN_InAppClient Client
    {
        get
        {
            if (client == null)
            {
                client = new AN_InAppClient();
            }
            return client;
        }
    }

    internal static void Reset()
    {
        client = null;
        ActionBillingSetupFinished = null;
        ActionProductConsumed = null;
        ActionProductPurchased = null;
        ActionRetrieveProducsFinished = null;
    }

    // The listeners are read when the answer arrives, not when the call is made.
    internal static void Raise(Func<Action<BillingResult>> listeners, BillingResult result)
    {
        FrameRunner.Later(() =>
        {
            Action<BillingResult> action = listeners();
            if (action != null)
            {
                action(result);
            }
        });
    }
}

public class AN_InAppClient
{
    private readonly List<string> products = new List<string>();

    public bool IsConnected { get; private set; }

    public AndroidInventory Inventory
    {
        get { return BillingHost.inventory; }
    }

    public void AddProduct(string id)
    {
        products.Add(id);
    }

    public void Connect()
    {
        // Setup always reports success here, while the plugin binds to the Google Play billing
        // service and reports a failure code when that does not work.
        IsConnected = true;
        AndroidInAppPurchaseManager.Raise(() => AndroidInAppPurchaseManager.ActionBillingSetupFinished, new BillingResult(BillingResult.OK, "Setup successful.", null));
    }

    public void RetrieveProducDetails()
    {
        // The SKUs gathered by AddProduct are not looked at here and no product details come back,
        // while the plugin asks the store for the details of those SKUs.
        AndroidInAppPurchaseManager.Raise(() => AndroidInAppPurchaseManager.ActionRetrieveProducsFinished, new BillingResult(BillingResult.OK, "Inventory refresh done.", null));
    }

    public void Purchase(string sku)
    {
        BillingResult result;
        // An SKU that was bought and not yet consumed can be bought again here, while Google Play
        // refuses such a purchase with response 7, item already owned.
        if (BillingHost.allowed > 0)
        {
            BillingHost.allowed--;
            GooglePurchaseTemplate p = new GooglePurchaseTemplate(sku, ++BillingHost.orders);
            BillingHost.inventory.Purchases.Add(p);
            result = new BillingResult(BillingResult.OK, "Success", p);
        }
        else
        {
            result = new BillingResult(BillingResult.USER_CANCELED, "User canceled.", new GooglePurchaseTemplate(sku, 0));
        }
        AndroidInAppPurchaseManager.Raise(() => AndroidInAppPurchaseManager.ActionProductPurchased, result);
    }

    public void Consume(string sku)
    {
        GooglePurchaseTemplate p = BillingHost.inventory.GetPurchaseDetails(sku);
        BillingResult result;
        if (p != null)
        {
            BillingHost.inventory.Purchases.Remove(p);
            result = new BillingResult(BillingResult.OK, "Successful consume of sku " + sku, p);
        }
        else
        {
            result = new BillingResult(BillingResult.ITEM_NOT_OWNED, "Item not owned.", new GooglePurchaseTemplate(sku, 0));
        }
        AndroidInAppPurchaseManager.Raise(() => AndroidInAppPurchaseManager.ActionProductConsumed, result);
    }
}

public class AndroidInventory
{
    public List<GooglePurchaseTemplate> Purchases { get; } = new List<GooglePurchaseTemplate>();

    public GooglePurchaseTemplate GetPurchaseDetails(string sku)
    {
        return Purchases.Find(p => p.SKU == sku);
    }
}

public class GooglePurchaseTemplate
{
    public string SKU;
    public string Token;
    public string Signature;
    public string OriginalJson;

    internal GooglePurchaseTemplate(string sku, int order)
    {
        SKU = sku;
        if (order > 0)
        {
            Token = "token-" + order;
            Signature = "signature-" + order;
            OriginalJson = "{\"orderId\":\"order-" + order + "\",\"productId\":\"" + sku + "\",\"purchaseToken\":\"" + Token + "\"}";
        }
    }
}

public class BillingResult
{
    internal const int OK = 0;
    internal const int USER_CANCELED = 1;
    internal const int ITEM_NOT_OWNED = 8;

    internal BillingResult(int response, string message, GooglePurchaseTemplate purchase)
    {
        Response = response;
        Message = message;
        Purchase = purchase;
    }

    public int Response { get; private set; }

    public string Message { get; private set; }

    public GooglePurchaseTemplate Purchase { get; private set; }

    public bool IsSuccess
    {
        get { return Response == OK; }
    }
}

namespace EngineStandIn
{
    // Host side of the billing stand-in (not the plugin's API).
    public static class BillingHost
    {
        internal static AndroidInventory inventory = new AndroidInventory();
        internal static int allowed;
        internal static int orders;

        // Lets the next purchase go through (one purchase per call).
        public static void AllowNextPurchase()
        {
            allowed++;
        }

        // SKUs bought and not consumed: what a restore finds.
        public static IReadOnlyList<string> Owned
        {
            get { return inventory.Purchases.ConvertAll(p => p.SKU); }
        }

        public static void Reset()
        {
            inventory = new AndroidInventory();
            allowed = 0;
            orders = 0;
            AndroidInAppPurchaseManager.Reset();
        }
    }
}
