using System;
using UnityEngine;

/// <summary>
/// Finds the field under the finger and reports press, drag-over and release on fields through
/// the static events (ConstantSwipeHandler listens).
/// </summary>
public class VisualFieldsTouchDetector : MonoBehaviour
{
    public static Action<VisualField> OnHitVisualField_PointerDown = default(Action<VisualField>);
    public static Action<VisualField> OnHitVisualField_Press = default(Action<VisualField>);
    public static Action<VisualField> OnHitVisualField_PointerUp = default(Action<VisualField>);

    private PlayerMoveController playerMoveController;

    public void Init(PlayerMoveController playerMoveController)
    {
        this.playerMoveController = playerMoveController;
    }

    /// <summary>
    /// The field under the current touch, or null; a null camera means the scene's main one.
    /// </summary>
    public VisualField Hit(Camera camera)
    {
        throw new NotImplementedException();
    }
}
