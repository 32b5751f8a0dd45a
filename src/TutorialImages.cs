using UnityEngine;

/// <summary>
/// Tutorial overlays shown on the levels of the first bundle.
/// </summary>
public class TutorialImages : MonoBehaviour
{
    public void AfterLevelSpawned(int bundlePack, int bundle, int indexInBundle)
    {
        throw new System.NotImplementedException();
    }

    public void OnWonLevel(int bundlePack, int bundle, int indexInBundle)
    {
        throw new System.NotImplementedException();
    }

    public void HideTutorials()
    {
        throw new System.NotImplementedException();
    }
}
