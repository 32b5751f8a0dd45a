using MenuNavigation;
using UnityEngine;

/// <summary>
/// Remote focus inside the TV in-app store.
/// </summary>
public class IapStoreNavigationController_TV : MonoBehaviour
{
    [SerializeField]
    private NavigationElement defaultElement;

    /// <summary>
    /// The store opens over another screen, so its default element alone takes the focus.
    /// </summary>
    public void RefreshSelection()
    {
        NavigationController.Instance.ActivateOnlyElement(defaultElement);
    }
}
