/*
 * Charges fuel for playing levels while the fuel experiment is on and unlimited fuel has not been
 * bought. OnNewLevelStarted takes the level's cost up front on a fresh start of an uncompleted
 * level; if there is too little fuel, it shows the not-enough-fuel popup and blocks moves.
 * OnBackButtonClicked refunds the cost if the player leaves before moving, and asks for
 * confirmation after a move. Init must run first, because it stores the gallery and swipe listener
 * and wires both popups.
 */
using System;
using UnityEngine;

public class FuelUseController : MonoBehaviour
{
    [SerializeField]
    private GUI_NotEnoughFuelPopup notEnoughFuelPopup;

    [SerializeField]
    private GUI_SimplePopup exitConfirmationPopup;

    [SerializeField]
    private BackButton backButton;

    private Gallery gallery;
    private PlayerMoveController playerMoveController;
    private bool playerHasMoved;
    private SwipeListener swipeListener;
    private Action onBackButtonClickAction;
    /// <summary>
    /// Whether the current level's fuel was covered; it starts true and gates both moves and hints
    /// through IsMoveAvailable.
    /// </summary>
    private bool wasEnoughtFuel = true;

    private bool HaveUnlimitedFuel
    {
        get { return Singleton<PrefsDataFacade>.Instance.WasIAPBought(IAPProduct.UnlimitedFuel); }
    }

    public void Init(Gallery gallery, PlayerMoveController playerMoveController, SwipeListener swipeListener,
        ILevelsSceneDirector director)
    {
        this.swipeListener = swipeListener;
        this.gallery = gallery;
        this.playerMoveController = playerMoveController;
        notEnoughFuelPopup.Init(director);
        // Confirm hides the popup and runs the stored back action. Cancel hides it and re-enables
        // swiping, which was turned off when the popup opened.
        exitConfirmationPopup.Init(
            () =>
            {
                exitConfirmationPopup.Hide();
                TryInvokeAction(onBackButtonClickAction);
            },
            () =>
            {
                exitConfirmationPopup.Hide();
                swipeListener.InputEnable = true;
            });
    }

    public void OnNewLevelStarted(bool wasRestarted)
    {
        // A restart keeps the earlier charge and move state, so restarting a level is never
        // charged again.
        if (!wasRestarted)
        {
            playerHasMoved = false;

            // Replaying a completed level is free.
            if (Singleton<PrefsDataFacade>.Instance.IsLevelCompleted(gallery.CurrentLevel))
            {
                wasEnoughtFuel = true;
            }
            else if (!FuelExperiments.IsOn
                     || HaveUnlimitedFuel
                     || HaveEnoughFuel(gallery.CurrentLevel))
            {
                // Fuel is deducted only when the experiment is on and fuel is not unlimited; the
                // other cases that pass the check play for free.
                if (FuelExperiments.IsOn && !HaveUnlimitedFuel)
                    Singleton<PrefsDataFacade>.Instance.UseFuel(GetLevelCost(gallery.CurrentLevel));

                wasEnoughtFuel = true;
            }
            else
            {
                wasEnoughtFuel = false;
                notEnoughFuelPopup.Display();
            }
        }
    }

    public void OnBackButtonClicked(Action onBackButtonClickAction)
    {
        // The refund and confirmation paths apply only when a positive cost was charged for this
        // level.
        if (FuelExperiments.IsOn
            && GetLevelCost(gallery.CurrentLevel) > 0
            && !HaveUnlimitedFuel
            && wasEnoughtFuel == true)
        {
            if (Singleton<PrefsDataFacade>.Instance.IsLevelCompleted(gallery.CurrentLevel))
            {
                TryInvokeAction(onBackButtonClickAction);
            }
            else if (playerHasMoved)
            {
                this.onBackButtonClickAction = onBackButtonClickAction;
                swipeListener.InputEnable = false;
                exitConfirmationPopup.Display();
            }
            else
            {
                // Leaving before any move gives back the cost taken at level start, so a cost of 3
                // charged on entry is added back as 3.
                Singleton<PrefsDataFacade>.Instance.AddFuel(GetLevelCost(gallery.CurrentLevel));
                TryInvokeAction(onBackButtonClickAction);
            }
        }
        else
        {
            TryInvokeAction(onBackButtonClickAction);
        }
    }

    public bool IsMoveAvailable()
    {
        return FuelExperiments.IsOn == false || HaveUnlimitedFuel || wasEnoughtFuel;
    }

    public void OnPlayerMove()
    {
        playerHasMoved = true;
    }

    public bool HaveEnoughFuel(Level level)
    {
        return !FuelExperiments.IsOn
               || Singleton<PrefsDataFacade>.Instance.GetFuelAmount() >= GetLevelCost(level);
    }

    private void TryInvokeAction(System.Action action)
    {
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// Any exception during the lookup yields a cost of 0, so the level is treated as free.
    /// </summary>
    private int GetLevelCost(Level level)
    {
        int cost = 0;
        try
        {
            BundleInfo bundleInfo =
                DBs.BundlePackInfosDB.GetBundleInfo(level.BundlePack, level.Bundle, level.IndexInbundle);
            cost = bundleInfo.LevelsInfo.FuelCost;
        }
        catch (Exception)
        {
            cost = 0;
        }

        return cost;
    }

    /// <summary>
    /// Returns whether the hint may go ahead. A permitted hint counts as a move, so leaving
    /// afterwards asks for confirmation instead of refunding.
    /// </summary>
    public bool OnHintUsed()
    {
        bool canAdd = IsMoveAvailable();
        if (canAdd)
        {
            OnPlayerMove();
        }
        else
        {
            notEnoughFuelPopup.Display();
        }

        return canAdd;
    }
}
