using UnityEngine;

/// <summary>
/// Turns a level into its gallery picture (frame, lock, player imitation) and back, animating
/// between gameplay and gallery; the Gallery argument is told when that animation starts and ends.
/// </summary>
public class PictureCreator : MonoBehaviour
{
    public void CreatePictureFrom(Level level, Gallery gallery = null, bool useAnimation = false, bool showPlayer = false, bool isRetry = false, bool calculateStats = false)
    {
        throw new System.NotImplementedException();
    }

    public void CreateEmptyPictureFrom(Level level, Gallery gallery)
    {
        throw new System.NotImplementedException();
    }

    public void RemovePictureFrom(Level level, Gallery gallery)
    {
        throw new System.NotImplementedException();
    }

    public void SetAsLocked(Level level)
    {
        throw new System.NotImplementedException();
    }
}
