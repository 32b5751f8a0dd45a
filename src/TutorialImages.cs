/*
 * AfterLevelSpawned hides every image and then shows the current level's image. OnWonLevel hides
 * only that level's image. GetImage maps a level to its image.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tutorial overlays shown on the levels of the first bundle: one image per level, by index.
/// </summary>
public class TutorialImages : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> images;

    public void AfterLevelSpawned(int bundlePack, int bundle, int indexInBundle)
    {
        HideTutorials();
        GameObject image = GetImage(bundlePack, bundle, indexInBundle);
        if (image != null)
        {
            image.SetActive(true);
        }
    }

    public void OnWonLevel(int bundlePack, int bundle, int indexInBundle)
    {
        GameObject image = GetImage(bundlePack, bundle, indexInBundle);
        if (image != null)
        {
            image.SetActive(false);
        }
    }

    public void HideTutorials()
    {
        images.ForEach(x => x.SetActive(false));
    }

    private GameObject GetImage(int bundlePack, int bundle, int indexInBundle)
    {
        bool isTutorial = bundlePack == 0 && bundle == 0;
        // Indices past the list give null; with 5 images, level index 7 of bundle 0 shows none.
        return isTutorial && indexInBundle < images.Count ? images[indexInBundle] : null;
    }
}
