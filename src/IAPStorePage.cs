/// <summary>
/// Vertical scroll adapter specialised for store entries, adding no members.
/// </summary>
public class IAPStorePage : VerticalScrollAdapter<IAPStoreScrollEntry> 
{
    
}
