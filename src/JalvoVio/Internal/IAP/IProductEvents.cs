namespace JalvoVio.Internal.IAP
{
    /// <summary>
    /// Observer of one product (ProductManager.AddObserver).
    /// </summary>
    public interface IProductEvents
    {
        void OnPurchaseFailed(ProductInfo prodInfo, E_FailReason reason);

        void OnProductUpdated(ProductInfo prodInfo, E_UpdateReason reason);
    }
}
