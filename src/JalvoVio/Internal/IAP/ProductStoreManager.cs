/*
 * Maps the game's product names to platform store ids and back. Requests go out through the
 * IStoresMethod component on the same GameObject. The store's replies come in through the public
 * callback methods, which raise them again as events. PurchaseSuccessful fills in productName, so
 * listeners such as ProductManager see game names. A name or id with no store item never reaches
 * the store, and never reaches the listeners as a success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JalvoVio.Internal.IAP
{
    /// <summary>
    /// Between the game's product names and the platform store (the IStoresMethod component on the
    /// same GameObject): translates names to store ids and back, and raises the store's answers as
    /// events.
    /// </summary>
    public class ProductStoreManager : MonoBehaviour
    {
        /// <summary>
        /// Searched by a linear Find in both directions; when a name or storeId appears twice, the
        /// first entry wins.
        /// </summary>
        public List<StoreItem> m_storeItems = new List<StoreItem>();

        public event Action OnConnectedToStoreEvent;
        public event Action<string> OnPurchaseCancelledEvent;
        public event Action<StoreTransactionInfo> OnPurchaseSuccessfulEvent;
        public event Action OnRestoreTransactionsStartedEvent;
        public event Action OnRestoreTransactionsFinishedEvent;
        public event Action<string> OnRestoreTransactionsFailedEvent;

        private IStoresMethod m_store;

        /// <summary>
        /// Looked up on first use and cached. If no component implements IStoresMethod,
        /// GetComponent gives null and every use of Store throws a NullReferenceException.
        /// </summary>
        private IStoresMethod Store
        {
            get
            {
                if (m_store == null)
                {
                    m_store = GetComponent(typeof(IStoresMethod)) as IStoresMethod;
                }
                return m_store;
            }
        }

        public bool IsConnected
        {
            get { return Store.p_IsConnected; }
        }

        public void ConnectToStore()
        {
            Store.ConnectToStore();
        }

        /// <summary>
        /// A name with no store item is answered at once as a cancelled purchase.
        /// </summary>
        public void PurchaseProduct(string productName)
        {
            StoreItem item = m_storeItems.Find(x => x.name == productName);
            if (item == null)
            {
                // Goes out through the same event as a cancel by the player, so listeners get it
                // before this call returns.
                PurchaseCancelled("No store item for " + productName);
                return;
            }
            Store.PurchaseProduct(item.storeId);
        }

        public void ConsumeProduct(string productName)
        {
            StoreItem item = m_storeItems.Find(x => x.name == productName);
            // A name with no store item is skipped without any notice.
            if (item != null)
            {
                Store.ConsumeProduct(item.storeId);
            }
        }

        public void RestorePurchases()
        {
            // Fails at once without calling the store, and neither the started nor the finished
            // event is raised.
            if (!IsConnected)
            {
                if (OnRestoreTransactionsFailedEvent != null)
                {
                    OnRestoreTransactionsFailedEvent("Store not connected");
                }
                return;
            }
            Store.RestorePurchases();
        }

        /// <summary>
        /// The store's answers arrive here; this method and the ones below only pass them on to
        /// subscribers.
        /// </summary>
        public void ConnectedToStore()
        {
            if (OnConnectedToStoreEvent != null)
            {
                OnConnectedToStoreEvent();
            }
        }

        /// <summary>
        /// Names the product from its store id; a purchase of an id that is in no store item is
        /// only logged.
        /// </summary>
        public void PurchaseSuccessful(StoreTransactionInfo transactionInfo)
        {
            StoreItem item = m_storeItems.Find(x => x.storeId == transactionInfo.productIdentifier);
            if (item == null)
            {
                Debug.LogWarning("Purchase of unknown store id " + transactionInfo.productIdentifier);
                return;
            }
            // Overwrites productName on the passed object itself.
            transactionInfo.productName = item.name;
            if (OnPurchaseSuccessfulEvent != null)
            {
                OnPurchaseSuccessfulEvent(transactionInfo);
            }
        }

        public void PurchaseCancelled(string reason)
        {
            if (OnPurchaseCancelledEvent != null)
            {
                OnPurchaseCancelledEvent(reason);
            }
        }

        public void RestoreTransactionsStarted()
        {
            if (OnRestoreTransactionsStartedEvent != null)
            {
                OnRestoreTransactionsStartedEvent();
            }
        }

        public void RestoreTransactionsFinished()
        {
            if (OnRestoreTransactionsFinishedEvent != null)
            {
                OnRestoreTransactionsFinishedEvent();
            }
        }
    }
}
