using UnityEngine;

/// <summary>
/// The in-level menu of the TV version, opened with the remote.
/// </summary>
public class GameplayMenuController_TV : MonoBehaviour
{
    public void Init(GameStateController gameStateController)
    {
        throw new System.NotImplementedException();
    }

    public void OnAppleRemoteButtonClick(AppleRemoteController.Buttons button)
    {
        throw new System.NotImplementedException();
    }

    public void OnRestart()
    {
        throw new System.NotImplementedException();
    }

    public void OnOpenedIAPStore()
    {
        throw new System.NotImplementedException();
    }

    public void OnClosedIAPStore()
    {
        throw new System.NotImplementedException();
    }
}
