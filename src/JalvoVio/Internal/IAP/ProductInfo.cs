using System;

namespace JalvoVio.Internal.IAP
{
    /// <summary>
    /// One product of ProductManager's lists; its name is an IAPProduct name.
    /// </summary>
    [Serializable]
    public class ProductInfo
    {
        public string name;
    }
}
