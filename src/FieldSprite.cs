/*
 * Controls how one board field looks, using a solid base renderer, a tinted overlay renderer and
 * splash animations. Init stores a seed and a layer provider and then applies the normal state.
 * SetAsNormal and SetAsEnd pick a fill color from the current bundle palette, so a given seed
 * always yields the same color. OnPlayerEnter repaints the base, lifts it to the provider's
 * current layer, hides the overlay and turns the field before splashing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

public class FieldSprite : MonoBehaviour
{
    [SerializeField] private FieldSplashAnimations splashAnimations;
    [SerializeField] private SpriteRenderer solidRenderer;
    [SerializeField] private SpriteRenderer overlayRenderer;
    [SerializeField] private List<Sprite> overlays;

    [SerializeField] private Sprite solidSprite;
    [SerializeField] private Sprite endSprite;
    [SerializeField] private bool randomPaintRotation;

    private Color choosedColor;

    private LayerProvider layerProvider;

    private int seed;

    /// <summary>
    /// Each read builds a new generator from the seed, so its first draw repeats for that seed.
    /// </summary>
    public Random RandomGenerator => new Random(seed);
    
    /// <summary>
    /// Lerp with t of 0 returns choosedColor unchanged.
    /// </summary>
    public Color VisitedColor => Color.Lerp(choosedColor, DBs.CommonSettingsDB.PaintingBgColor, 0);
    public Color NormalColor => choosedColor;

    public void Init(int seed, LayerProvider layerProvider)
    {
        solidRenderer.sortingOrder = 0;
        overlayRenderer.sortingOrder = 1;
        this.seed = seed;
        this.layerProvider = layerProvider;
        
        SetAsNormal();
        
        splashAnimations.Init(seed);
    }

    public void SetAsStart()
    {
        SetAsNormal();
    }

    public void SetAsNormal()
    {
        splashAnimations.Restart();
        
        choosedColor = DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors()
            .NormalFieldsColors.RandomElement(RandomGenerator);
        solidRenderer.sprite = solidSprite;
        overlayRenderer.sprite = overlays.RandomElement();
        overlayRenderer.gameObject.SetActive(true);

        SetNormalColor();
    }

    public void SetAsEnd()
    {
        splashAnimations.Restart();
        
        choosedColor = DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors()
            .NormalFieldsColors.RandomElement(RandomGenerator);
        solidRenderer.sprite = endSprite;
        SetNormalColor();
        overlayRenderer.gameObject.SetActive(false);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    
    public void Show()
    {
        gameObject.SetActive(true);
    }
    
    public void OnPlayerEnter(VisualField from, VisualField to, bool useAnimation)
    {
        solidRenderer.sortingOrder = layerProvider.CurrentLayer;
        solidRenderer.color = VisitedColor;
        
        overlayRenderer.gameObject.SetActive(false);

        if (randomPaintRotation || from == null)
        {
            // The new generator makes this angle the same on every entry for the same seed.
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.ChangeY(RandomGenerator.Next(0, 360)));
            splashAnimations.RunSplash(FieldSplashAnimations.SplashType.Normal, useAnimation);
        }
        else
        {
            // In this branch from is non-null, so the field faces from the destination toward the
            // previous field.
            var otherPos = from != null ? from.transform.position : to.transform.position;
            transform.rotation = Quaternion.LookRotation((otherPos - to.transform.position).normalized);
            splashAnimations.RunSplash(FieldSplashAnimations.SplashType.Directional, useAnimation);
        }
    }

    private void SetNormalColor()
    {
        solidRenderer.color = NormalColor;
        // Orders 70 and 71 replace the 0 and 1 set in Init and keep the overlay above the base.
        solidRenderer.sortingOrder = 70;

        overlayRenderer.color = NormalColor.ChangeA(0.5f);
        overlayRenderer.sortingOrder = 71;

        // Only RGB is averaged, so the 0.5 alpha does not matter. For example, (0.2, 0.4, 0.6)
        // gives gs 0.4, and the curve is evaluated at 0.6 to set the overlay alpha.
        float gs = (overlayRenderer.color.r + overlayRenderer.color.g + overlayRenderer.color.b) / 3;

        overlayRenderer.color =
            NormalColor.ChangeA(DBs.CommonSettingsDB.TextureStrengthCurve.Evaluate(1 - gs));
    }
}
