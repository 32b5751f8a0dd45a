using MenuNavigation;
using UnityEngine;

/// <summary>
/// The in-level menu of the TV version: Play/Pause on the remote opens and closes it during
/// gameplay; while it is open its buttons hold the focus and the player does not move.
/// </summary>
public class GameplayMenuController_TV : MonoBehaviour
{
    [SerializeField]
    private GameObject menu;

    [SerializeField]
    private NavigationElement defaultElement;

    [SerializeField]
    private Player player;

    private GameStateController gameStateController;
    private bool isStoreOpened;

    public void Init(GameStateController gameStateController)
    {
        this.gameStateController = gameStateController;
        gameStateController.OnGameStateChanged += OnGameStateChanged;
        AppleRemoteController.OnButtonClick += OnAppleRemoteButtonClick;
        menu.SetActive(false);
    }

    private void OnDestroy()
    {
        AppleRemoteController.OnButtonClick -= OnAppleRemoteButtonClick;
    }

    public void OnAppleRemoteButtonClick(AppleRemoteController.Buttons button)
    {
        if (button != AppleRemoteController.Buttons.Pause_Play || isStoreOpened
            || gameStateController.CurrentGameState != CurrentGameState.InGameplay)
        {
            return;
        }

        bool open = !menu.activeSelf;
        Show(open);
        player.InputEnable = !open;
    }

    public void OnRestart()
    {
        Show(false);
    }

    /// <summary>
    /// The store takes the focus and the remote while it is open over the level.
    /// </summary>
    public void OnOpenedIAPStore()
    {
        isStoreOpened = true;
        Show(false);
    }

    public void OnClosedIAPStore()
    {
        isStoreOpened = false;
    }

    private void OnGameStateChanged(CurrentGameState state)
    {
        if (state != CurrentGameState.InGameplay)
        {
            Show(false);
        }
    }

    private void Show(bool open)
    {
        if (menu.activeSelf == open)
        {
            return;
        }
        menu.SetActive(open);
        if (open)
        {
            NavigationController.Instance.ActivateOnlyElement(defaultElement);
        }
        else
        {
            NavigationController.Instance.DeactivateCurrent();
        }
    }
}
