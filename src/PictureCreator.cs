using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns a level into its gallery picture (frame, lock, player imitation) and back, animating
/// between gameplay and gallery; the Gallery argument is told when that animation starts and ends.
/// </summary>
public class PictureCreator : MonoBehaviour
{
    [SerializeField]
    private PictureFrame framePrefab;

    [SerializeField]
    private PlayerImitation playerImitationPrefab;

    private readonly Stack<PictureFrame> freeFrames = new Stack<PictureFrame>();
    private readonly Stack<PlayerImitation> freeImitations = new Stack<PlayerImitation>();

    /// <summary>
    /// Frames the level with its number; showPlayer puts the player imitation on the end field.
    /// With a gallery the level then moves from gameplay into the gallery.
    /// </summary>
    public void CreatePictureFrom(Level level, Gallery gallery = null, bool useAnimation = false, bool showPlayer = false, bool isRetry = false, bool calculateStats = false)
    {
        VisualLevel visual = level.Visual;
        SetFrame(level);

        if (showPlayer)
        {
            PlayerImitation imitation = PoolingObject<PlayerImitation>.Take(playerImitationPrefab, freeImitations, transform);
            imitation.transform.SetParent(visual.ContentHolder);
            imitation.transform.position = visual.EndField.transform.position;
            imitation.Init(visual, useAnimation);
            visual.SetPlayerImitation(imitation);
        }

        MoveToGallery(visual, gallery, useAnimation);
    }

    /// <summary>
    /// A level left unsolved becomes an empty frame: its fields are hidden.
    /// </summary>
    public void CreateEmptyPictureFrom(Level level, Gallery gallery)
    {
        level.Visual.Hide();
        SetFrame(level);
        MoveToGallery(level.Visual, gallery, true);
    }

    public void RemovePictureFrom(Level level, Gallery gallery)
    {
        level.Visual.PictureFrame.HideLevelNumber(true);
        level.Visual.Animations.AnimFromGalleryToGameplay(level.Visual.transform.position, gallery);
    }

    public void SetAsLocked(Level level)
    {
        level.Visual.PictureFrame.gameObject.GetComponentInChildren<Lock>(true).gameObject.SetActive(true);
    }

    private void SetFrame(Level level)
    {
        VisualLevel visual = level.Visual;
        if (visual.PictureFrame == null)
        {
            PictureFrame frame = PoolingObject<PictureFrame>.Take(framePrefab, freeFrames, transform);
            frame.transform.SetParent(visual.transform);
            frame.transform.localPosition = Vector3.zero;
            visual.SetFrame(frame);
        }
        visual.PictureFrame.Init(level.IndexInbundle);
    }

    private void MoveToGallery(VisualLevel visual, Gallery gallery, bool useAnimation)
    {
        if (gallery != null)
        {
            visual.Animations.AnimFromGameplayToGallery(visual.transform.position, gallery, useAnimation);
        }
    }
}
