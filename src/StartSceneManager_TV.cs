/*
 * Adds TV behaviour to the start menu. After the base Init, it enters navigation, sets up the
 * hints reward claimer and allows exit on the menu button. Leaving for bundles, the store or
 * options disables that exit after the base action runs, and leaving for bundles also exits
 * navigation.
 */
using UnityEngine;

public class StartSceneManager_TV : StartSceneManager {
    [SerializeField] private StartSceneNavigationController navigationController;
    [SerializeField] private HintsRewardClaimer_TV hintsRewardClaimer;
    
    public override void Init(IStartSceneDirector director) {
        base.Init(director);
        navigationController.OnEnterToScene();
        hintsRewardClaimer.Init();
        AllowExitOnMenuButton_TV.Enable();
    }

    public override void OnOpenBundlesButtonClicked() {
        base.OnOpenBundlesButtonClicked();
        navigationController.OnExitFromScene();
        AllowExitOnMenuButton_TV.Disable();
    }

    public override void OnInappStoreButtonClicked() {
        base.OnInappStoreButtonClicked();
        AllowExitOnMenuButton_TV.Disable();
    }

    public override void OnOptionsButtonClicked() {
        base.OnOptionsButtonClicked();
        AllowExitOnMenuButton_TV.Disable();
    }
}
