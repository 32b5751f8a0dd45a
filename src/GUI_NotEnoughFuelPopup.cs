/*
 * Fuel popup that Init hides. Hide also runs the back-button action, and GoToStore opens the fuel
 * store page through the director.
 */
using MenuNavigation;
using UnityEngine;

public class GUI_NotEnoughFuelPopup : MonoBehaviour {
    #region Properties
    [SerializeField]
    GameObject holder;

    [SerializeField]
    BackButton backButton;
    #endregion

    ILevelsSceneDirector director;

    public void Init(ILevelsSceneDirector director) {
        holder.SetActive(false);
        this.director = director;
    }

    public void Display() {
        holder.SetActive(true);
    }

    public void Hide() {
        holder.SetActive(false);
        backButton.OnBackButtonClicked();
    }

    public void GoToStore() {
        // Requires Init first, since director is otherwise null.
        director.OpenInappStoreScene(IAPStorePageType.Fuel);
    }
}
