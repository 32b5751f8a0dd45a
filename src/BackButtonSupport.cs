/*
 * Lets a UI object respond to the back key in one of three ways chosen in the inspector: click its
 * linked Button, quit the application, or consume the press silently. Enabling the object
 * registers it with BackButtonController and disabling unregisters it, so the most recently
 * enabled object receives the press.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackButtonSupport : MonoBehaviour
{
    enum Action
    {
        ButtonAction,
        ExitGame,
        DoNothing
    }
    
    public Button button;

    [SerializeField] private Action action;

    public bool IsActiveAndEnabled
    {
        get
        {
            // A linked, active button makes this true for any action. ExitGame and DoNothing also
            // count when this component itself is active. A ButtonAction with no button never
            // counts.
            return (button != null && button.isActiveAndEnabled) || (action == Action.ExitGame && isActiveAndEnabled)
                || (action == Action.DoNothing && isActiveAndEnabled); 
        }
    }

    void OnEnable()
    {
        BackButtonController.Instance.Register(this);
    }
    
    void OnDisable()
    {
        BackButtonController.Instance.UnRegister(this);
    }

    public void Invoke()
    {
        switch (action)
        {
            case Action.ButtonAction:
            {
                // Even after the controller has called Invoke, the click is skipped while the
                // button is not interactable or a global fade is running.
                if (button != null && button.isActiveAndEnabled && button.IsInteractable()
                    && !GlobalFader.Instance.Fading)
                {
                    Debug.Log("BBS_BUTTON", gameObject);
                    button.onClick.Invoke();
                }

                break;
            }
            case Action.ExitGame:
                Debug.Log("BBS_EXIT_GAME", gameObject);
                // Quit-time notifications are scheduled first, but only when the adapter instance
                // exists.
                if (JalvoVio.LocalNotificationAdapter.Instance != null)
                {
                    JalvoVio.LocalNotificationAdapter.Instance.BeforeQuitSchedule();
                }
                Application.Quit();
                break;
            case Action.DoNothing:
                Debug.Log("BBS_do_nothing", gameObject);
                break;
        }
    }
}
