namespace JalvoVio.Internal.IAP
{
    /// <summary>
    /// A platform store; it answers through ProductStoreManager on the same GameObject.
    /// </summary>
    public interface IStoresMethod
    {
        bool p_IsConnected { get; }

        void ConnectToStore();

        void PurchaseProduct(string storeId);

        void ConsumeProduct(string storeId);

        void RestorePurchases();
    }
}
