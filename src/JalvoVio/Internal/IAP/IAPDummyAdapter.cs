/*
 * Stands in for a real store behind the same IStoresMethod interface, driving the sibling
 * ProductStoreManager through coroutines. Connecting only sets a flag. A restore reports
 * completion after three seconds with nothing restored. A purchase reports success or cancellation
 * after three seconds, and consuming just logs.
 */
using System.Collections;
using UnityEngine;

namespace JalvoVio.Internal.IAP
{
    public class IAPDummyAdapter : MonoBehaviour, IStoresMethod
    {
        private bool connected;

        public bool p_IsConnected
        {
            get
            {
                return connected;
            }
        }

        public void RestorePurchases()
        {
            base.StartCoroutine(RestorePurchasedCor());
            Debug.Log("IAPDummyAdapter Dummy Restore purchase");
        }

        public void ConnectToStore()
        {
            Debug.Log("IAPDummyAdapter Dummy Connect");
            connected = true;
        }

        public void PurchaseProduct(string storeId)
        {
            base.StartCoroutine(PruchasedDelay(storeId));
        }

        public void ConsumeProduct(string storeId)
        {
            Debug.Log("consuming product " + storeId);
        }

        private IEnumerator RestorePurchasedCor()
        {
            yield return new WaitForSeconds(3f);
            GetComponent<ProductStoreManager>().RestoreTransactionsFinished();
        }

        /// <summary>
        /// Random.value is in the range 0 to 1, so about three quarters of purchases succeed and
        /// the rest are cancelled with the message "cancelEditor". Only productIdentifier is filled
        /// in.
        /// </summary>
        private IEnumerator PruchasedDelay(string storeId)
        {
            yield return new WaitForSeconds(3f);
            Debug.Log("asdasdsd" + storeId);
            StoreTransactionInfo storeInfo = new StoreTransactionInfo();
            ProductStoreManager storeManager = GetComponent<ProductStoreManager>();
            storeInfo.productIdentifier = storeId;
            if (UnityEngine.Random.value < 0.75f)
            {
                storeManager.PurchaseSuccessful(storeInfo);
            }
            else
            {
                storeManager.PurchaseCancelled("cancelEditor");
            }
        }
    }
}
