/*
 * Store entry whose button interactivity is switched on and off through the input interface.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPStoreScrollEntry : MonoBehaviour, InputEnableChangeable
{
    [SerializeField]
    Button button;

    public void EnableInput()
    {
        button.interactable = true;
    }

    public void DisableInput()
    {
        button.interactable = false;
    }
}
