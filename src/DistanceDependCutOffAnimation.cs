/*
 * Plays a sprite cut-off effect between two board fields. Move computes the grid distance from the
 * field IDs, turns toward the target, and centres itself above both fields. It then runs the
 * cut-off animator for a time that depends on distance. When the run ends, OnAnimationEnd disables
 * the animator and then calls the caller's callback.
 */
using UnityEngine;

public class DistanceDependCutOffAnimation : MonoBehaviour
{
    [SerializeField]
    float defaultTime;

    [SerializeField]
    int defaultDistance;

    [SerializeField]
    float timeDifferencePerDistance;

    [SerializeField]
    float minTime;

    [SerializeField]
    float maxTime;

    [SerializeField]
    SpriteCutOffAnimation animator;

    System.Action onAnimationEnd;

    public void Init()
    {
        animator.enabled = false;
    }

    public void Move(VisualField from, VisualField to, bool reverse, System.Action onAnimationEnd)
    {
        int distance = GetDistance(from, to);
        Rotate(from, to);

        // Placed midway between the fields and raised 2 units.
        transform.position = (from.transform.position + to.transform.position) / 2 + Vector3.up * 2f;
        // Runs from 0 to 1 over the time for this distance. The local OnAnimationEnd is passed
        // here, and it forwards to the stored callback.
        animator.Run(0, 1, GetTimeForDistance(distance, reverse), reverse, false, OnAnimationEnd);
        this.onAnimationEnd = onAnimationEnd;
        animator.enabled = true;
    }

    public void Restart()
    {
        animator.enabled = false;
        animator.Restart();
    }

    void OnAnimationEnd()
    {
        animator.enabled = false;
        if (onAnimationEnd != null)
        {
            onAnimationEnd();
        }
    }

    void Rotate(VisualField from, VisualField to)
    {
        Vector3 direction = (to.transform.position - from.transform.position).normalized;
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

    float GetTimeForDistance(int distance, bool reverse)
    {
        int distanceDifference = distance - defaultDistance;
        // Example: defaultTime 1, defaultDistance 2, 0.2 per step and distance 4 give 1.4 s.
        // Reverse halves the time after clamping, to 0.7 s, so the result can fall below minTime.
        float time = Mathf.Clamp(defaultTime + distanceDifference * timeDifferencePerDistance, minTime, maxTime);
        if (reverse)
        {
            time /= 2;
        }
        return time;
    }

    int GetDistance(VisualField from, VisualField to)
    {
        // Straight-line distance between the field IDs, truncated: (0,0) to (3,4) is 5, and a
        // diagonal neighbour at 1.41 counts as 1.
        return (int)Vector2.Distance(from.Field.ID, to.Field.ID);
    }
}
