/*
 * Bridges the Android billing plugin to the sibling ProductStoreManager, which this code both
 * drives and reports to. Start registers every store item's id with the billing client and
 * subscribes the four result handlers. ConnectToStore then opens the connection, and a successful
 * setup tells the manager it is connected, starts a restore and requests product details. When the
 * details arrive, every purchase held in the client's inventory is reported to the manager as
 * successful, followed by the end of the restore. Purchase results and consume results arrive
 * through their own handlers.
 */
using System;
using UnityEngine;

namespace JalvoVio.Internal.IAP
{
    public class IAPAndroidPluginAdapter : MonoBehaviour, IStoresMethod
    {
        private float m_lastConnectTime;

        private ProductStoreManager m_storeManager;

        private bool restored;

        private int tries;

        public bool p_IsConnected
        {
            get
            {
                return AndroidInAppPurchaseManager.Client.IsConnected;
            }
        }

        private void Awake()
        {
            AN_InAppClient client = AndroidInAppPurchaseManager.Client;
        }

        /// <summary>
        /// Start must run before ConnectToStore: it fetches m_storeManager and subscribes the
        /// handlers, so a connection that finishes before this has run would reach no handler.
        /// </summary>
        private void Start()
        {
            this.m_lastConnectTime = Time.time;
            this.m_storeManager = base.GetComponent<ProductStoreManager>();
            foreach (StoreItem storeItem in this.m_storeManager.m_storeItems)
            {
                AndroidInAppPurchaseManager.Client.AddProduct(storeItem.storeId);
            }
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += new Action<BillingResult>(this.OnRetrieveProductsFinished);
            AndroidInAppPurchaseManager.ActionProductPurchased += new Action<BillingResult>(this.OnProductPurchased);
            AndroidInAppPurchaseManager.ActionBillingSetupFinished += new Action<BillingResult>(this.OnBillingConnected);
            AndroidInAppPurchaseManager.ActionProductConsumed += new Action<BillingResult>(this.OnProductConsumed);
        }

        public void PurchaseProduct(string productIdentifier)
        {
            AndroidInAppPurchaseManager.Client.Purchase(productIdentifier);
        }

        public void ConsumeProduct(string productIdentifier)
        {
            AndroidInAppPurchaseManager.Client.Consume(productIdentifier);
            Debug.Log("consuming: " + productIdentifier);
        }

        public void ConnectToStore()
        {
            AndroidInAppPurchaseManager.Client.Connect();
        }

        public void RestorePurchases()
        {
            Debug.LogError("Shouldnt be here");
        }

        /// <summary>
        /// The handler unsubscribes itself first, so it runs for the first setup result only,
        /// whether that result succeeded or failed. The restore and details request start only
        /// while restored is false.
        /// </summary>
        private void OnBillingConnected(BillingResult result)
        {
            AndroidInAppPurchaseManager.ActionBillingSetupFinished -= new Action<BillingResult>(this.OnBillingConnected);
            if (result.IsSuccess)
            {
                this.m_storeManager.ConnectedToStore();
                if (!this.restored)
                {
                    this.m_storeManager.RestoreTransactionsStarted();
                    AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
                }
            }
            Debug.Log("Connection Responce: " + result.Response + " " + result.Message);
        }

        private void OnProductPurchased(BillingResult billResult)
        {
            // A response code of zero counts as a completed purchase. The signature, SKU and token
            // are copied into the transaction info. Any other code is reported to the manager as a
            // cancellation carrying the plugin's message.
            if (billResult.Response == 0)
            {
                StoreTransactionInfo storeTransactionInfo = new StoreTransactionInfo();
                storeTransactionInfo.base64EncodedTransactionReceipt = billResult.Purchase.Signature;
                storeTransactionInfo.productIdentifier = billResult.Purchase.SKU;
                storeTransactionInfo.transactionIdentifier = billResult.Purchase.Token;
                Debug.Log(storeTransactionInfo.base64EncodedTransactionReceipt + " : " + storeTransactionInfo.productIdentifier + " : " + storeTransactionInfo.transactionIdentifier);
                this.m_storeManager.PurchaseSuccessful(storeTransactionInfo);
            }
            else
            {
                this.m_storeManager.PurchaseCancelled(billResult.Message);
                Debug.Log("Purchase fail" + billResult.Response);
            }
        }

        public void GetProductPrice()
        {
        }

        /// <summary>
        /// Failed consumes are retried with a shared counter that only a success resets. With four
        /// failures in a row, tries goes 0→1, 1→2 and 2→3 with a retry each time, and at tries 3 no
        /// retry is made and it becomes 4.
        /// </summary>
        private void OnProductConsumed(BillingResult result)
        {
            if (result.IsSuccess)
            {
                this.tries = 0;
                Debug.Log("Consumed With Sucesss " + result.Purchase.SKU);
            }
            else
            {
                if (this.tries < 3)
                {
                    Debug.LogWarning("Consume Failed " + result.Purchase.SKU);
                    this.ConsumeProduct(result.Purchase.SKU);
                }
                this.tries++;
            }
        }

        /// <summary>
        /// Like the setup handler, this unsubscribes itself, so only the first details result
        /// triggers DoRestorePurchases. A failure is only logged, and the manager never receives
        /// RestoreTransactionsFinished.
        /// </summary>
        private void OnRetrieveProductsFinished(BillingResult e)
        {
            BillingResult billingResult = e;
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= new Action<BillingResult>(this.OnRetrieveProductsFinished);
            if (billingResult.IsSuccess)
            {
                this.DoRestorePurchases();
                Debug.Log("Connection Responce:" + billingResult.Message);
            }
            else
            {
                Debug.Log("Connection Responce333333 " + billingResult.Message + " : " + billingResult.Response);
            }
        }

        /// <summary>
        /// Each inventory purchase is looked up again by SKU and passed to the manager as
        /// successful. Here the signature goes into transactionIdentifier and no receipt is set.
        /// RestoreTransactionsFinished is called after the loop, including when the inventory is
        /// empty.
        /// </summary>
        private void DoRestorePurchases()
        {
            AndroidInventory inventory = AndroidInAppPurchaseManager.Client.Inventory;
            foreach (GooglePurchaseTemplate purchase in inventory.Purchases)
            {
                Debug.Log("AAAA" + purchase.SKU);
                GooglePurchaseTemplate purchaseDetails = inventory.GetPurchaseDetails(purchase.SKU);
                Debug.Log("BBBBB" + purchaseDetails.SKU + " : " + purchaseDetails.Signature + " : " + purchaseDetails.Token + " : ");
                Debug.Log("CCCCC" + purchaseDetails.OriginalJson);
                StoreTransactionInfo storeTransactionInfo = new StoreTransactionInfo();
                storeTransactionInfo.transactionIdentifier = purchaseDetails.Signature;
                storeTransactionInfo.productIdentifier = purchaseDetails.SKU;
                this.m_storeManager.PurchaseSuccessful(storeTransactionInfo);
            }
            this.m_storeManager.RestoreTransactionsFinished();
        }
    }
}
