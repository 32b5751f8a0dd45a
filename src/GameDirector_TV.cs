/*
 * Extends GameDirector for TV with a gameplay menu controller. The menu is set up after the base
 * Init, so gameStateController already exists, and is told about restarts and about the hints
 * store opening and closing.
 */
using UnityEngine;

public class GameDirector_TV : GameDirector
{
    [SerializeField]
    private GameplayMenuController_TV gameplayMenuController_TV;

    public override void Init(ILevelsSceneDirector director)
    {
        base.Init(director);

        gameplayMenuController_TV.Init(gameStateController);
    }

    public override void AfterLevelSpawned(bool wasRestarted)
    {
        base.AfterLevelSpawned(wasRestarted);

        gameplayMenuController_TV.OnRestart();
    }

    public override void OnHintAnimationEnd()
    {
        base.OnHintAnimationEnd();
    }

    protected override void OnHintsStoreOpen()
    {
        base.OnHintsStoreOpen();

        gameplayMenuController_TV.OnOpenedIAPStore();
    }

    public override void OnIapStoreClosed()
    {
        // Read before base.OnIapStoreClosed, which clears the flag.
        if (wasHintsStoreOpened)
        {
            gameplayMenuController_TV.OnClosedIAPStore();
        }

        base.OnIapStoreClosed();
    }
}
