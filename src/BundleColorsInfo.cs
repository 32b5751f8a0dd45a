/*
 * Keeps one bundle's look as a Unity asset: colours for the player, buttons, gallery, frame, name,
 * canvas, progress bar and lamp, a list of field colours, a gallery background sprite and an HSV
 * adjustment. All of them are set in the inspector and read through getters that return the stored
 * values unchanged. HsvValues groups the three HSV floats so they serialize inline in this asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BundleColorsInfo : ScriptableObject
{
    #region Fields
    [SerializeField]
    private Sprite hsvGalleryBgSprite;

    [SerializeField]
    private HsvValues hsvValues;

    [SerializeField]
    private Color playerAndFinishColor;

    [SerializeField]
    private Color undoButtonColor;

    [SerializeField]
    private Color restartButtonColor;

    [SerializeField]
    private Color galleryUpperPartColor;

    [SerializeField]
    private Color backArrowInGalleryBGColor;

    [SerializeField]
    private Color backArrowOnShadowBGColor;

    [SerializeField]
    private Color pictureFrameColor;

    [SerializeField]
    private Color bundleNameColor;

    /// <summary>
    /// The initializer gives a new asset channels written as 0-255 values over 255, e.g. 225/255 ≈
    /// 0.88; a value saved in the asset replaces it.
    /// </summary>
    [SerializeField]
    private Color progressBarColor = new Color(225f/255f, 227f/255f, 222f/255f);

    [SerializeField]
    private Color canvasColor;

    [SerializeField]
    private List<Color> normalFieldsColors;

    /// <summary>
    /// Same 0-255 over 255 form, e.g. 76/255 ≈ 0.30 for red, and it likewise applies only until the
    /// asset saves its own value.
    /// </summary>
    [SerializeField]
    private Color lampColor = new Color(76f/255f, 35f/255f, 70f/255f);
    #endregion

    #region Properties
    public Color PlayerAndFinishColor
    {
        get { return playerAndFinishColor; }
    }

    public Color UndoButtonColor
    {
        get { return undoButtonColor; }
    }

    public Color RestartButtonColor
    {
        get { return restartButtonColor; }
    }

    public Color GalleryUpperPartColor
    {
        get { return galleryUpperPartColor; }
    }

    public Color BackArrowInGalleryBGColor
    {
        get { return backArrowInGalleryBGColor; }
    }

    public Color BackArrowOnShadowBGColor
    {
        get { return backArrowOnShadowBGColor; }
    }

    public Color PictureFrameColor
    {
        get { return pictureFrameColor; }
    }

    public Color BundleNameColor
    {
        get { return bundleNameColor; }
    }

    public Color CanvasColor
    {
        get { return canvasColor; }
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so a caller's edits change this asset's data.
    /// </summary>
    public List<Color> NormalFieldsColors
    {
        get { return normalFieldsColors; }
    }

    public Color ProgressBarColor
    {
        get { return progressBarColor; }
    }

    public Color LampColor
    {
        get { return lampColor; }
    }

    public Sprite HsvGalleryBgSprite
    {
        get { return hsvGalleryBgSprite; }
    }

    public HsvValues HsvValues
    {
        get { return hsvValues; }
    }

    

    #endregion
}

[Serializable]
public class HsvValues
{
    /// <summary>
    /// Range only limits the inspector slider; code can still assign h outside 0 to 1, and s and v
    /// outside -1 to 1.
    /// </summary>
    [Range(0, 1)]
    public float h;
    [Range(-1, 1)]
    public float s;
    [Range(-1, 1)]
    public float v;
}
