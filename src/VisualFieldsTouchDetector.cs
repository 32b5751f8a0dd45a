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

    private VisualField lastHit;

    public void Init(PlayerMoveController playerMoveController)
    {
        this.playerMoveController = playerMoveController;
    }

    /// <summary>
    /// A touch that begins on a field is a pointer-down, each frame on a field a press, and its end
    /// a pointer-up on the field it left from, reported with null when it left from no field.
    /// </summary>
    private void Update()
    {
        if (Input.touchCount == 0)
        {
            return;
        }

        Touch touch = Input.GetTouch(0);
        VisualField field = Hit(null);
        if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
        {
            field = field ?? lastHit;
            lastHit = null;
            if (OnHitVisualField_PointerUp != null)
            {
                OnHitVisualField_PointerUp(field);
            }
            return;
        }

        if (touch.phase == TouchPhase.Began)
        {
            Raise(OnHitVisualField_PointerDown, field);
        }
        Raise(OnHitVisualField_Press, field);
        lastHit = field ?? lastHit;
    }

    private static void Raise(Action<VisualField> handler, VisualField field)
    {
        if (field != null && handler != null)
        {
            handler(field);
        }
    }

    /// <summary>
    /// The field under the current touch, or null; a null camera means the scene's main one. Only
    /// the shown fields of the level the player stands in count, each within half its size.
    /// </summary>
    public VisualField Hit(Camera camera)
    {
        camera = camera ?? Camera.main;
        if (Input.touchCount == 0 || camera == null || playerMoveController == null || playerMoveController.CurrentField == null)
        {
            return null;
        }

        Vector3 point = camera.ScreenToWorldPoint(Input.GetTouch(0).position);
        Vector3 viewDirection = camera.transform.forward;
        VisualField best = null;
        float bestDistance = float.MaxValue;
        foreach (VisualField field in playerMoveController.CurrentField.transform.parent.GetComponentsInChildren<VisualField>())
        {
            Vector3 offset = field.transform.position - point;
            offset -= viewDirection * (offset.x * viewDirection.x + offset.y * viewDirection.y + offset.z * viewDirection.z);
            float distance = offset.magnitude;
            if (field.FieldSprite.gameObject.activeInHierarchy && distance <= field.transform.lossyScale.x / 2f && distance < bestDistance)
            {
                best = field;
                bestDistance = distance;
            }
        }
        return best;
    }
}
