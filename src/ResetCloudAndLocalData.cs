/*
 * Debug buttons: one resets the saved data and then saves that state to the cloud, and the other
 * unlocks the debug levels.
 */
using UnityEngine;

public class ResetCloudAndLocalData : MonoBehaviour 
{
    public void OnButtonClick(){
        Singleton<PrefsDataFacade>.Instance.ResetData();
        Singleton<PrefsDataFacade>.Instance.SaveGameStateCloud();
    }

    public void UnlockLevels() {
        Singleton<PrefsDataFacade>.Instance.UnlockDebugLevels();
    }
}
