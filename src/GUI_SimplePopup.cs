/*
 * Two-button popup. Init stores the callbacks and hides it. Each button runs its callback when one
 * is set, but does not hide the popup.
 */
using UnityEngine;

public class GUI_SimplePopup : MonoBehaviour {
    [SerializeField]
    GameObject holder;

    System.Action onButton1ClickAction;
    System.Action onButton2ClickAction;

    public virtual void Init(System.Action onButton1ClickAction, System.Action onButton2ClickAction) {
        this.onButton1ClickAction = onButton1ClickAction;
        this.onButton2ClickAction = onButton2ClickAction;
        holder.SetActive(false);
    }

    public virtual void Display() {
        holder.SetActive(true);
    }

    public virtual void Hide() {
        holder.SetActive(false);
    }

    public virtual void OnButton1Click() {
        if (onButton1ClickAction != null) {
            onButton1ClickAction();
        }
    }

    public virtual void OnButton2Click() {
        if (onButton2ClickAction != null) {
            onButton2ClickAction();
        }
    }
}
