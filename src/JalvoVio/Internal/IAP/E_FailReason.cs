/*
 * Why a purchase failed; ProductManager reports StoreNotConnected when there is no connection.
 */
namespace JalvoVio.Internal.IAP
{
    public enum E_FailReason
    {
        StoreNotConnected
    }
}
