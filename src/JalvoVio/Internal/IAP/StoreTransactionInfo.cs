namespace JalvoVio.Internal.IAP
{
    /// <summary>
    /// A purchase as the store reports it; productName is filled by ProductStoreManager from the
    /// store id.
    /// </summary>
    public class StoreTransactionInfo
    {
        public string productIdentifier;
        public string productName;
        public string transactionIdentifier;
        public string base64EncodedTransactionReceipt;
    }
}
