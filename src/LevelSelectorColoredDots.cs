/*
 * Shows a row of dots in the current bundle's normal field colours, choosing among three prepared
 * image sets by how many colours the bundle has.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectorColoredDots : MonoBehaviour
{
    [SerializeField] List<Image> colors2;
    [SerializeField] List<Image> colors3;
    [SerializeField] List<Image> colors4;

    void OnEnable()
    {
        RefreshDots();
        // Refreshes once on enable and again on each bundle selection until disabled.
        BundlesSceneManager.OnBundleSelect += RefreshDots;
    }
    void OnDisable()
    {
        BundlesSceneManager.OnBundleSelect -= RefreshDots;
    }

    void RefreshDots()
    {
        var currentBundleColors = DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors();
        var currentDotsColor = currentBundleColors.NormalFieldsColors;

        int colorsCount = currentDotsColor.Count;
        // Each set's parent stays active only when its image count equals the colour count. For
        // example, with sets of 2, 3 and 4 images and a bundle with 3 colours, only colors3 is
        // shown and coloured.
        colors2.ForEach(x => x.transform.parent.gameObject.SetActive(colors2.Count == colorsCount));
        colors3.ForEach(x => x.transform.parent.gameObject.SetActive(colors3.Count == colorsCount));
        colors4.ForEach(x => x.transform.parent.gameObject.SetActive(colors4.Count == colorsCount));

        if (colorsCount == colors2.Count)
        {
            for (int i = 0; i < colorsCount; i++)
            {
                colors2[i].color = currentDotsColor[i];
            }
        }
        else if (colorsCount == colors3.Count)
        {
            for (int i = 0; i < colorsCount; i++)
            {
                colors3[i].color = currentDotsColor[i];
            }
        }
        else
        {
            for (int i = 0; i < colorsCount; i++)
            {
                colors4[i].color = currentDotsColor[i];
            }
        }
    }
}
