using UnityEngine;

/// <summary>
/// Remote focus inside the TV in-app store.
/// </summary>
public class IapStoreNavigationController_TV : MonoBehaviour
{
    public void RefreshSelection()
    {
        throw new System.NotImplementedException();
    }
}
