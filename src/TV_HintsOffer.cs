/*
 * Shows a countdown to the next free hints, or a claim message once they are ready, on iOS mobile
 * and in the editor; elsewhere Init hides the object and its parts. The next time is read from
 * preferences only in Init, and Update then compares it with the current UTC time every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TV_HintsOffer : MonoBehaviour
{
    [SerializeField]
    GameObject descriptionPopup;

    [SerializeField]
    Text timer;

    [SerializeField]
    GameObject timerObject;

    [SerializeField]
    GameObject hintsReadyObject;

    [SerializeField]
    Text hintsReadyText;

    DateTime nextFreeHintsTime;

    public void Init()
    {
        if (PlatformRecognition.IsIOSMobile || PlatformRecognition.IsEditor)
        {
            RefreshTime();
            Refresh();
        }
        else
        {
            gameObject.SetActive(false);
            timerObject.SetActive(false);
            hintsReadyObject.SetActive(false);
            descriptionPopup.SetActive(false);
        }
    }

    public void OnClick()
    {
        descriptionPopup.SetActive(true);
    }

    public void OnClosePopupClicked()
    {
        descriptionPopup.SetActive(false);
    }

    void Update()
    {
        Refresh();
    }

    void Refresh()
    {
        if (AreFreeHintsReady())
        {
            timerObject.SetActive(false);
            hintsReadyObject.SetActive(true);
            hintsReadyText.text = string.Format(LocHelper.GetString("TV_HINTS_CLAIM"), 3);
        }
        else
        {
            timerObject.SetActive(true);
            hintsReadyObject.SetActive(false);
            TimeSpan timeToGo = GetTimeToNextFreeHints();
            // Days are not shown, so a wait of 1 day 2 hours displays as 02:00:00.
            timer.text = string.Format("{0:00}:{1:00}:{2:00}", timeToGo.Hours, timeToGo.Minutes, timeToGo.Seconds);
        }
    }

    void RefreshTime()
    {
        nextFreeHintsTime = Singleton<PrefsDataFacade>.Instance.GetNextTVFreeHintsTime();
    }

    bool AreFreeHintsReady()
    {
        // Free hints count as ready if the app was never opened on TV or the stored time has
        // passed.
        return !Singleton<PrefsDataFacade>.Instance.WasOpenedOnTV() || nextFreeHintsTime < DateTime.UtcNow;
    }

    TimeSpan GetTimeToNextFreeHints()
    {
        return nextFreeHintsTime - DateTime.UtcNow;
    }
}
