/*
 * Each frame, shows the stored fuel amount, a progress bar of fuel against the maximum, and a
 * minutes:seconds timer. The timer is hidden at maximum fuel or once unlimited fuel is bought, and
 * that purchase also swaps in the endless counter. When fuel is used, a counting animation runs
 * and the frame update stops writing the number until the animation ends. Init with a non-null
 * director shows the button area that opens the fuel store page.
 */
using System;
using MenuNavigation;
using UnityEngine;
using UnityEngine.UI;

public class GUI_FuelIndicator : MonoBehaviour {
    #region Properties
    [SerializeField]
    Text fuelCounterText;

    [SerializeField]
    Text timeLeftText;

    [SerializeField]
    Image progressBarImage;

    [SerializeField]
    GameObject timeLeftHolder;

    [SerializeField]
    GameObject normalCounter;

    [SerializeField]
    GameObject endlessCounter;

    [SerializeField]
    GameObject buttonArea;

    [SerializeField]
    CountingAnimation countingAnimation;
    #endregion

    ILevelsSceneDirector director;
    bool counting;

    public void Init(ILevelsSceneDirector director) {
        this.director = director;
        buttonArea.SetActive(director != null);
    }

    void OnEnable() {
        FuelManager.OnFuelUsed += OnFuelUsed;
    }

    void OnDisable() {
        FuelManager.OnFuelUsed -= OnFuelUsed;
    }

    #region Misc
    void Update() {
        Refresh();
    }

    void Refresh() {
        int fuelAmount = PrefsDataFacade.Instance.GetFuelAmount();
        int maxFuel = FuelManager.Instance.GetMaxFuel();
        TimeSpan timeLeftSpan = FuelManager.Instance.GetTimeLeft();

        timeLeftHolder.SetActive(!FuelManager.Instance.IsMaxFuel());
        if (!counting) {
            fuelCounterText.text = fuelAmount.ToString();
        }
        // Fill is amount over maximum; for example, 3 of 5 gives 0.6.
        progressBarImage.fillAmount = (float)fuelAmount / (float)maxFuel;
        // Shows minutes plus two-digit seconds; for example, 1 minute 5 seconds shows "1:05".
        timeLeftText.text = string.Format("{0:0}:{1:00}", timeLeftSpan.Minutes, timeLeftSpan.Seconds);

        bool unlimitedFuelPurchased = PrefsDataFacade.Instance.WasIAPBought(IAPProduct.UnlimitedFuel);
        // This second call sets the final state, so it also hides the timer once unlimited fuel is
        // bought.
        timeLeftHolder.SetActive(!FuelManager.Instance.IsMaxFuel() && !unlimitedFuelPurchased);
        normalCounter.SetActive(!unlimitedFuelPurchased);
        endlessCounter.SetActive(unlimitedFuelPurchased);
    }
    #endregion

    #region API
    public void OnFuelButtonClicked() {
        if (director != null) {
            director.OpenInappStoreScene(IAPStorePageType.Fuel);
        }
    }
    #endregion

    #region Events
    void OnFuelUsed(int amount) {
        counting = true;
        int countFrom = PrefsDataFacade.Instance.GetFuelAmount();
        // Treats the stored amount as already reduced; for example, using 3 when the store now
        // reads 7 animates from 10 down to 7.
        countingAnimation.Animate(countFrom + amount, countFrom, OnCountingEnd);
    }

    void OnCountingEnd() {
        counting = false;
    }
    #endregion
    /// <summary>
    /// Grants five fuel through the prefs facade.
    /// </summary>
    public void Add5Fuel() {
        PrefsDataFacade.Instance.AddFuel(5);
    }

    /// <summary>
    /// Spends three fuel through the prefs facade.
    /// </summary>
    public void Use3Fuel() {
        PrefsDataFacade.Instance.UseFuel(3);
    }
}
