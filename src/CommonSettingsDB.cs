/*
 * Holds global UI settings as a Unity asset: a pre-interstitial flag, number widths, colours for
 * the painting background, the back arrow, option and difficulty dots, bundle tiles and progress
 * bars, a texture strength curve and a reward time span. All values are set in the inspector and
 * returned unchanged, and arrays, lists and curves are handed out as the stored objects
 * themselves.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonSettingsDB : ScriptableObject
{
    #region Fields
    [SerializeField]
    private bool preInterstitialEnable;

    /// <summary>
    /// The array is returned by reference, so edits through NumbersWidth change the asset.
    /// </summary>
    [SerializeField]
    private float[] numbersWidth;

    /// <summary>
    /// Fields without an initializer start as default Color, all channels zero, until the asset
    /// saves a value.
    /// </summary>
    [SerializeField]
    private Color paintingBgColor;

    [SerializeField]
    private Color backArrowInGameplayBGColor;

    /// <summary>
    /// New assets get 20; the unit is not fixed by this class.
    /// </summary>
    [SerializeField]
    private int timeSpanBetweenReward = 20;

    [SerializeField]
    private List<Color> difficultyDotsColors;

    /// <summary>
    /// Magenta is only the value a new asset starts with; saved values replace it.
    /// </summary>
    [SerializeField]
    private Color optionsDotCheckedColor = Color.magenta;

    [SerializeField]
    private Color optionsDotUncheckedColor = Color.magenta;

    [SerializeField]
    private Color bundleNormalMainColor = Color.magenta;

    [SerializeField]
    private Color bundleNormalBGColor = Color.magenta;

    [SerializeField]
    private Color bundleCompletedNormalBGColor = Color.magenta;

    [SerializeField]
    private Color bundleCompletedVipBGColor = Color.magenta;

    [SerializeField]
    private Color bundleNormalProgressBarBGColor = Color.magenta;

    /// <summary>
    /// Returned as the same curve object, so key edits by callers affect every reader.
    /// </summary>
    [SerializeField]
    private AnimationCurve textureStrengthCurve;

    [SerializeField]
    private Color interstitialChargesProgressBarActiveColor;
    [SerializeField]
    private Color interstitialChargesProgressBarDisabledColor;
    #endregion

    #region Properties
    public bool PreinterstitialEnable
    {
        get { return preInterstitialEnable; }
    }

    public int TimeSpanBetweenReward
    {
        get { return timeSpanBetweenReward; }
    }

    public Color OptionsDotCheckedColor
    {
        get { return optionsDotCheckedColor; }
    }

    public Color OptionsDotUncheckedColor
    {
        get { return optionsDotUncheckedColor; }
    }

    public Color BundleNormalMainColor
    {
        get { return bundleNormalMainColor; }
    }

    public Color BundleNormalBGColor
    {
        get { return bundleNormalBGColor; }
    }

    public Color BundleNormalProgressBarBGColor
    {
        get { return bundleNormalProgressBarBGColor; }
    }

    public Color BundleCompletedNormalBGColor
    {
        get { return bundleCompletedNormalBGColor; }
    }

    public Color BundleCompletedVipBGColor
    {
        get { return bundleCompletedVipBGColor; }
    }

    public float[] NumbersWidth
    {
        get { return numbersWidth; }
    }

    public Color PaintingBgColor
    {
        get { return paintingBgColor; }
    }

    public Color BackArrowInGameplayBGColor
    {
        get { return backArrowInGameplayBGColor; }
    }

    public List<Color> DifficultyDotsColors
    {
        get { return difficultyDotsColors; }
    }

    public AnimationCurve TextureStrengthCurve
    {
        get { return textureStrengthCurve; }
    }

    public Color InterstitialChargesProgressBarActiveColor
    {
        get { return interstitialChargesProgressBarActiveColor; }
    }

    public Color InterstitialChargesProgressBarDisabledColor
    {
        get { return interstitialChargesProgressBarDisabledColor; }
    }
    #endregion
}
