using System;

namespace JalvoVio.Internal.IAP
{
    /// <summary>
    /// A product's id in the platform store, e.g. name "HintPack1" sold as a store SKU.
    /// </summary>
    [Serializable]
    public class StoreItem
    {
        public string name;
        public string storeId;
    }
}
