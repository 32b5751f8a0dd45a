/*
 * Stores the VIP director and asks it to close the VIP scene when the close button is clicked.
 */
using UnityEngine;

public class VipSceneManager : MonoBehaviour {
    private IVipSceneDirector director;

    public void Init(IVipSceneDirector director) {
        this.director = director;
    }

    public void OnCloseVipSceneButtonClicked() {
        director.CloseVipScene();
    }

    public void OnBuyVipPackButtonClicked() {
    }
}
