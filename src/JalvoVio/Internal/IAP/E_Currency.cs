/*
 * Currencies a purchase may name; ProductManager sells for money whatever is asked.
 */
namespace JalvoVio.Internal.IAP
{
    public enum E_Currency
    {
        Money
    }
}
