/*
 * Plays the scale and position animations that move a level between the gameplay, gallery and
 * level selector views. Listeners go only to the scale animations; the position animations start
 * with none. Some transitions take a flag that skips their animations to the end state.
 */
using UnityEngine;

public class LevelAnimations : MonoBehaviour
{
    [SerializeField]
    BaseAnimation gameplayToGalleryScale;

    [SerializeField]
    BaseAnimation galleryToGameplayScale;

    [SerializeField]
    BaseAnimation levelSelectorToGalleryScale;

    [SerializeField]
    LevelPositionAnimation levelSelectorToGalleryPosition;

    [SerializeField]
    BaseAnimation galleryToLevelSelectorScale;

    [SerializeField]
    LevelPositionAnimation galleryToLevelSelectorPosition;


    public void Restart()
    {
        // Only the gameplay-to-gallery object's transform is reset, to the origin and unit scale.
        gameplayToGalleryScale.transform.localPosition = Vector3.zero;
        gameplayToGalleryScale.transform.localScale = Vector3.one;
    }

    public void AnimFromGameplayToGallery(Vector3 destinationPosition, AnimationListener animationListener, bool useAnimation)
    {
        if (useAnimation)
        {
            gameplayToGalleryScale.StartAnimation(animationListener);
        }
        else
        {
            gameplayToGalleryScale.SkipToEnd(animationListener);
        }

    }

    public void AnimFromGalleryToGameplay(Vector3 destinationPosition, AnimationListener animationListener)
    {
        galleryToGameplayScale.StartWithDelay(animationListener);
    }

    public void AnimFromLevelSelectorToGallery(Vector3 offset, AnimationListener listener, bool animation)
    {
        if(animation)
        {
            levelSelectorToGalleryScale.StartWithDelay(listener);
        }
        levelSelectorToGalleryPosition.Offset = offset;
        // The position animation starts in both cases; without animation it is skipped at once,
        // and the offset is added to this transform directly.
        levelSelectorToGalleryPosition.StartAnimation(null);
        if(!animation)
        {
            transform.position += offset;
            levelSelectorToGalleryScale.SkipToEnd(listener);
            levelSelectorToGalleryPosition.Skip();
        }
    }

    public void AnimFromGalleryToLevelSelector(Vector3 offset, AnimationListener listener)
    {
        galleryToLevelSelectorScale.StartWithDelay(listener);
        galleryToLevelSelectorPosition.Offset = offset;
        galleryToLevelSelectorPosition.StartAnimation(null);
    }
}
