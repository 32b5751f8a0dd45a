using System.Collections.Generic;
using UnityEngine;

namespace JalvoVio.Internal.IAP
{
    /// <summary>
    /// The game's products (names = IAPProduct names), split into consumables and the rest: sends
    /// purchase and restore requests to the store, consumes a bought consumable so it can be bought
    /// again, and tells each product's observers.
    /// </summary>
    public class ProductManager : MonoBehaviour
    {
        public List<ProductInfo> m_consumable = new List<ProductInfo>();
        public List<ProductInfo> m_nonConsumable = new List<ProductInfo>();
        public ProductStoreManager m_productStoreManager;

        private readonly Dictionary<string, List<IProductEvents>> m_observers = new Dictionary<string, List<IProductEvents>>();

        private void OnEnable()
        {
            m_productStoreManager.OnPurchaseSuccessfulEvent += OnPurchaseSuccessful;
        }

        private void OnDisable()
        {
            m_productStoreManager.OnPurchaseSuccessfulEvent -= OnPurchaseSuccessful;
        }

        public void AddObserver(IProductEvents observer, string productName)
        {
            List<IProductEvents> observers;
            if (!m_observers.TryGetValue(productName, out observers))
            {
                observers = new List<IProductEvents>();
                m_observers.Add(productName, observers);
            }
            observers.Add(observer);
        }

        public void RemoveObserver(IProductEvents observer, string productName)
        {
            List<IProductEvents> observers;
            if (m_observers.TryGetValue(productName, out observers))
            {
                observers.Remove(observer);
            }
        }

        /// <summary>
        /// Products are only sold for money, whatever the currency asked. Without a store
        /// connection the product's observers are told the purchase failed.
        /// </summary>
        public void RequestPurchase(string productName, E_Currency currency)
        {
            if (!m_productStoreManager.IsConnected)
            {
                ProductInfo product = GetProduct(productName);
                foreach (IProductEvents observer in GetObservers(productName))
                {
                    observer.OnPurchaseFailed(product, E_FailReason.StoreNotConnected);
                }
                return;
            }
            m_productStoreManager.PurchaseProduct(productName);
        }

        public void RequestRestore()
        {
            m_productStoreManager.RestorePurchases();
        }

        private void OnPurchaseSuccessful(StoreTransactionInfo transactionInfo)
        {
            ProductInfo product = GetProduct(transactionInfo.productName);
            if (m_consumable.Contains(product))
            {
                m_productStoreManager.ConsumeProduct(transactionInfo.productName);
            }
            foreach (IProductEvents observer in GetObservers(transactionInfo.productName))
            {
                observer.OnProductUpdated(product, E_UpdateReason.Purchased);
            }
        }

        private ProductInfo GetProduct(string productName)
        {
            ProductInfo product = m_consumable.Find(x => x.name == productName);
            return product != null ? product : m_nonConsumable.Find(x => x.name == productName);
        }

        /// <summary>
        /// A copy, so an observer may remove itself while being told.
        /// </summary>
        private List<IProductEvents> GetObservers(string productName)
        {
            List<IProductEvents> observers;
            return m_observers.TryGetValue(productName, out observers) ? new List<IProductEvents>(observers) : new List<IProductEvents>();
        }
    }
}
