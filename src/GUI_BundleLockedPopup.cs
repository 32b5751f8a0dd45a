/*
 * A locked-bundle popup whose holder starts hidden on Awake. Show reveals it, and the OK button
 * hides it and calls the callback stored by Init, so Init must run before OK is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_BundleLockedPopup : MonoBehaviour
{
    [SerializeField]
    GameObject holder;

    System.Action onClosedButtonClickCallback;

    public void Init(System.Action onClosedButtonClickCallback)
    {
        this.onClosedButtonClickCallback = onClosedButtonClickCallback;
    }

    private void Awake()
    {
        holder.SetActive(false);
    }
    
    public virtual void Show()
    {
        holder.SetActive(true);
    }

    public virtual void OnOkButtonClicked()
    {
        holder.SetActive(false);
        onClosedButtonClickCallback();
    }
}
