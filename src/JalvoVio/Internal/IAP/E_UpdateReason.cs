/*
 * Why observers hear of a product update: sent after a successful purchase.
 */
namespace JalvoVio.Internal.IAP
{
    public enum E_UpdateReason
    {
        Purchased
    }
}
