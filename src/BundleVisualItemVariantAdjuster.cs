/*
 * Sets the look of one bundle entry: its name, color palette, progress text and bar, completed or
 * uncompleted state, fuel cost, and locked or unlocked objects. Init stores the bundle data and
 * hides every palette. AdjustVariant then applies the current progress and lock state, and it can
 * be called again on each refresh. While the component is enabled, the name is rewritten from the
 * bundle data whenever the localization changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BundleVisualItemVariantAdjuster : MonoBehaviour
{
    /// <summary>
    /// Wrapper that lets the nested list of palettes be serialized and edited in the Inspector.
    /// </summary>
    [Serializable]
    private class ImageList
    {
        public List<Image> list;
    }
    
    [SerializeField]
    private Text bundleNameText;

    /// <summary>
    /// Palettes for two, three and four colors, in that order; SetColorPallete picks one by the
    /// color count.
    /// </summary>
    [SerializeField]
    private List<ImageList> colorPalettes;

    [SerializeField]
    private Text progressText;

    [SerializeField]
    private GameObject completedBundleObject;

    [SerializeField]
    private GameObject uncompletedBundleObject;

    [SerializeField]
    private Transform progressBarMask;

    /// <summary>
    /// Local X of the progress mask at zero progress, and of the one below at full progress.
    /// </summary>
    [SerializeField]
    private float progressBarXPosLeft;

    [SerializeField]
    private float progressBarXPosRight;

    [SerializeField]
    private List<GameObject> lockedObjects;

    [SerializeField]
    private List<GameObject> unlockedObjects;

    [SerializeField]
    private Image progressBar;

    [SerializeField]
    private GUI_BundleEntryFuelCost fuelCostController;

    [SerializeField]
    private PositionOffsetApplier positionOffsetApplier;

    private ImageList currentColorPallete;
    private List<Color> colorPalette;
    private Color progressBarColor;
    private bool isLockable;
    private bool isPremium;
    private BundleInfo bundleInfo;

    private void OnEnable()
    {
        I2.Loc.LocalizationManager.OnLocalizeEvent += SetName;
    }

    private void OnDisable()
    {
        I2.Loc.LocalizationManager.OnLocalizeEvent -= SetName;
    }

    public void Init(
        BundleInfo bundleInfo,
        List<Color> colorPalette, 
        GUI_BundleEntryFuelCost fuelCostController,
        Color progressBarColor,
        bool isLockable, 
        bool isPremium)
    {
        this.bundleInfo = bundleInfo;
        this.fuelCostController = fuelCostController;
        this.colorPalette = colorPalette;
        this.isLockable = isLockable;
        this.isPremium = isPremium;
        this.progressBarColor = progressBarColor;

        foreach (ImageList list in colorPalettes)
        {
            list.list.Select(x => x.gameObject).ToList().SetActive(false);
        }
    }

    public void AdjustVariant(bool isUnlocked, int levelsCompleted, int totalLevels, bool isPremiumBought)
    {
        bool completed = levelsCompleted >= totalLevels;
        // A bundle is locked when it is lockable and not unlocked by its predecessor, or when it
        // is premium and not bought. Either condition alone locks it.
        bool isLocked = (isLockable && !isUnlocked) || (isPremium && !isPremiumBought);        

        SetName();
        SetColorPallete(colorPalette);
        progressBar.color = progressBarColor;

        if (!completed)
        {
            progressText.text = levelsCompleted.ToString() + "/" + totalLevels.ToString();
            // The mask slides between the left and right positions by the completed fraction. With
            // left at -100, right at 0 and 3 of 10 levels done, it sits at -70.
            progressBarMask.localPosition =
                progressBarMask.localPosition.ChangeX(Mathf.Lerp(progressBarXPosLeft, progressBarXPosRight,
                    (float) levelsCompleted/totalLevels));
            completedBundleObject.SetActive(false);
            uncompletedBundleObject.SetActive(true);
            int cost = fuelCostController.GetCost();
            // The fuel cost is shown only for an uncompleted, unlocked bundle whose cost is
            // positive.
            if (cost > 0 && !isLocked)
            {
                fuelCostController.Display();
                if (FuelExperiments.IsOn && cost !=0)
                {
                    positionOffsetApplier.Apply();
                }
            }           
        }
        else
        {
            // A completed bundle shows no progress text, a full bar and no fuel cost.
            progressText.text = string.Empty;
            progressBarMask.localPosition = progressBarMask.localPosition.ChangeX(progressBarXPosRight);
            completedBundleObject.SetActive(true);
            uncompletedBundleObject.SetActive(false);
            fuelCostController.Hide();
        }

        lockedObjects.SetActive(isLocked);
        unlockedObjects.SetActive(!isLocked);
    }

    private void SetName()
    {
        bundleNameText.text = bundleInfo.Name;
    }

    private void SetColorPallete(List<Color> colors)
    {
        ImageList imageList;
        // Any count other than 2, 3 or 4 leaves the current palette unchanged.
        switch (colors.Count)
        {
            case 2: imageList = colorPalettes[0]; break;
            case 3: imageList = colorPalettes[1]; break;
            case 4: imageList = colorPalettes[2]; break;
            default: return;
        }

        // The previously shown palette is hidden before the new one is shown, so only one palette
        // is visible at a time.
        if (currentColorPallete != null)
        {
            currentColorPallete.list.Select(x => x.gameObject).ToList().SetActive(false);
        }
        imageList.list.Select(x => x.gameObject).ToList().SetActive(true);

        for (int i = 0; i < colors.Count; ++i)
        {
            imageList.list[i].color = colors[i];
        }

        currentColorPallete = imageList;
    }
}
