/*
 * Animates a level picture between the level selector and the gallery, in both directions.
 * GoToGallery or GoToLevelSelector stores the direction and level, then starts the visual's
 * animation with this object as listener. OnAnimationStart and OnAnimationEnd then notify the
 * selector, gallery, GUI, game state and ad banner in the order each direction needs. The
 * bundle-complete popup is set up and used only off TV.
 */
using JalvoVio;
using UnityEngine;

public class LevelSelectorToGalleryTransition : MonoBehaviour, AnimationListener
{
    [SerializeField] private float levelSelectorCameraSize = 53;
    [SerializeField] private float galleryCameraSize = 9;

    [SerializeField] Transform targetCamera;

    [SerializeField] Gallery gallery;
    [SerializeField] LevelSelector levelSelector;
    [SerializeField] CameraSizeAnimation toGallerySizeAnimation;
    [SerializeField] CameraSizeAnimation toLevelSelectorSizeAnimation;
    [SerializeField] PositionAnimation toGalleryPositionAnimation;
    [SerializeField] PositionAnimation toLevelSelectorPositionAnimation;
    [SerializeField] GameplayGuiController guiController;
    [SerializeField] BundleCompletePopup bundleCompletePopup;

    bool toGallery;
    bool animation;
    Level level;
    GameStateController gameStateController;

    public Vector3 CameraPosition
    {
        get { return targetCamera.position; }
    }

    public void Init(GameStateController gameStateController, GameDirector gameDirector)
    {
        this.gameStateController = gameStateController;
        if(!PlatformRecognition.IsTV)
            bundleCompletePopup.Init(levelSelector, gameDirector);
    }

    public void GoToGallery(Level level, bool animation)
    {
        this.animation = animation;
        this.level = level;
        toGallery = true;

        // The offset from the picture to the camera, flattened to y 0 and shifted on z by the
        // gallery's height offset, is where the picture ends up.
        Vector3 levelCamera = (targetCamera.position - level.Visual.transform.position).ChangeY(0);
        Vector3 finalOffset = levelCamera.AddZ(gallery.HeightOffset);
        level.Visual.Animations.AnimFromLevelSelectorToGallery(finalOffset, this, animation);
    }

    public void GoToLevelSelector(Level level)
    {
        // The way back always animates, whatever the forward trip used.
        animation = true;
        this.level = level;
        toGallery = false;
        // Called before the offset is measured, so the grid copy of this level is respawned where
        // the picture will land.
        levelSelector.OnBackFromGallery(level);
        Vector3 offset = levelSelector.GetOffsetToLevelInPack(level.Visual.transform.position, level.Bundle, level.IndexInbundle).ChangeY(0);
        level.Visual.Animations.AnimFromGalleryToLevelSelector(offset, this);
    }

    public void OnAnimationStart()
    {
        bool hasToPlayCelebration = level.IndexInbundle > Singleton<PrefsDataFacade>.Instance.GetHighestLevelInBundle(level.BundlePack, level.Bundle);
        if (toGallery)
        {
            // Raised so the moving picture draws over the grid while it flies to the gallery.
            level.Visual.IncreaseOrderInLayer();
            levelSelector.OnExit();
            levelSelector.OnAnimationToGalleryStart(level);
            guiController.OnLevelSelectorToGalleryTransitionStart(level);
            gallery.OnTransitionFromLevelSelectorStart(level.IndexInbundle);
            gameStateController.LevelSelectorToGalleryTransitionStart();
        }
        else
        {
            level.Visual.PictureFrame.HideLevelNumber(true);
            level.Visual.IncreaseOrderInLayer();
            gallery.OnExit();
            guiController.OnGalleryToLevelSelectorTransitionStart();
            gameStateController.GalleryToLevelSelectorTransitionStart();
            Singleton<AdAdapter>.Instance.HideBanner();
        }
    }

    public void OnAnimationEnd()
    {
        if (toGallery)
        {
            // The banner is shown once the gallery takes over, and the level is spawned at the
            // picture's current position, snapping when there was no animation.
            Singleton<AdAdapter>.Instance.ShowBanner();
            gameStateController.LevelSelectorToGalleryTransitionEnd();
            gallery.IsActive = true;
            gallery.SpawnLevel(level, level.Visual.transform.position, !animation);
            level.Restart();
            gallery.OnEnter(gallery.CurrentLevel, true);
        }
        else
        {
            // Restarted before the selector re-enables input so the returned picture is reset
            // first.
            level.Restart();
            levelSelector.OnEnter();
            gameStateController.GalleryToLevelSelectorTransitionEnd();
            if (!PlatformRecognition.IsTV)
            {
                bundleCompletePopup.OnEnterToLevelSelectorFromGallery(level);
                gallery.OnBackToLevelSelector();
            }
            else
            {
                levelSelector.OnEnter();
            }
        }
    }
}
