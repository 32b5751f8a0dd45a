/*
 * Plays a stop-motion sprite move between board fields, choosing a sprite set and frame rate from
 * the grid distance between the fields. Move faces the swipe direction and starts above the origin
 * field, or above the target when reversed. It hands the frames to the animator and speeds up the
 * ending when the target is the finish field. SetStaticTexture and Restart return the animator to
 * a single still sprite.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[ExecuteInEditMode]
public class DistanceDependSpriteAnimation : MonoBehaviour
{
    [SerializeField]
    int defaultFPS;

    [SerializeField]
    int defaultDistance;

    [SerializeField]
    int FPSDifferencePerDistance;

    [SerializeField]
    Sprite staticTexture;

    [SerializeField]
    int minFPS;

    [SerializeField]
    int maxFPS;

    [SerializeField]
    List<AnimationAtlas> animations;

    /// <summary>
    /// Holds the last computed frame rate; it is overwritten on every Move.
    /// </summary>
    [SerializeField]
    int FPS;

    [SerializeField]
    SpriteStopMotionAnimation animator;

    AnimationAtlas currentAnimation;

    public void Move(VisualField from, VisualField to, SwipeDirection direction, System.Action onAnimationEnd, bool reverse)
    {
        int distance = GetDistance(from, to);
        // Throws if no atlas matches the distance exactly.
        currentAnimation = GetAnimationForDistance(distance);

        Rotate(direction);
        // A reverse move starts above the destination field, since it plays back toward the
        // origin.
        transform.position = GetPosition(from, to, reverse);
        animator.Run(currentAnimation.sprites, onAnimationEnd, GetFPSForAnimation(distance, reverse), reverse, false);

        // Called after Run so it acts on the run that just started.
        if (to.Field.IsFinishField)
        {
            animator.EndFasterAnimation();
        }
    }

    public void SetStaticTexture()
    {
        animator.Run(staticTexture, null);
    }

    public void Restart()
    {
        animator.Restart();
        SetStaticTexture();
    }

    Vector3 GetPosition(VisualField from, VisualField to, bool reverse)
    {
        if (reverse)
        {
            return to.transform.position + Vector3.up * 2f;
        }
        return from.transform.position + Vector3.up * 2f;
    }

    void Rotate(VisualField from, VisualField to)
    {
        Vector3 direction = ( to.transform.position - from.transform.position).normalized;
        transform.forward = direction;   
    }

    void Rotate(SwipeDirection direction)
    {
        Vector3 newDir = Vector3.zero;
        switch (direction)
        {
            case SwipeDirection.Left:
                newDir = Vector3.left;
                break;
            case SwipeDirection.Right:
                newDir = Vector3.right;
                break;
            case SwipeDirection.Up:
                // Up and Down map to world forward and back along the z axis.
                newDir = Vector3.forward;
                break;
            case SwipeDirection.Down:
                newDir = Vector3.back;
                break;
            default:
                break;
        }
        transform.forward = newDir;
    }

    int GetFPSForAnimation(int distance, bool reverse)
    {
        // The sign is the reverse of the cut-off timing, so longer moves lower the frame rate.
        // Example: defaultFPS 24, defaultDistance 2, 3 per step and distance 4 give 18. Reverse
        // doubles that after clamping to 36, which can exceed maxFPS.
        int distanceDifference = defaultDistance - distance;
        FPS = Mathf.Clamp(defaultFPS + distanceDifference * FPSDifferencePerDistance, minFPS, maxFPS);
        if (reverse)
        {
            FPS *= 2;
        }
        return FPS;
    }

    int GetDistance(VisualField from, VisualField to)
    {
        return (int)Vector2.Distance(from.Field.ID, to.Field.ID);
    }

    AnimationAtlas GetAnimationForDistance(int distance)
    {
        AnimationAtlas retValue = animations.FirstOrDefault(x => x.distance == distance);
        if (retValue == null)
        {
            throw new System.Exception(string.Format("Animation with distance {0} is not available !", distance));
        }
        return retValue;
    }

    /// <summary>
    /// Nested type, separate from the top-level AnimationAtlas, that adds the distance key used by
    /// GetAnimationForDistance.
    /// </summary>
    [System.Serializable]
    public class AnimationAtlas
    {
        public int distance;
        public List<Sprite> sprites;
    }
}
