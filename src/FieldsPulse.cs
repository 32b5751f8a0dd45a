/*
 * Starts scale animations on groups of visual fields through each field's animation controller.
 * PulseAllFields blinks every durable field except the finish. The other methods act on the fields
 * the player can move to, which they request from the moves provider on each call. Init must
 * supply both providers before any other call.
 */
using System.Collections.Generic;
using UnityEngine;

public class FieldsPulse :MonoBehaviour
{
    [SerializeField] private AnimationCurve curve;
    [SerializeField] private float duration;
    [SerializeField] private float maxScaleRatio;

    private float defaultScale;
    private LevelVisualFieldsProvider level;

    private Coroutine currentPulsCor;
    private List<VisualField> currentPulsingFields;
    private PlayerAvailableMovesProvider player;

    public void Init(LevelVisualFieldsProvider level, PlayerAvailableMovesProvider player) {
        this.level = level;
        this.player = player;
    }

    public void PulseAllFields() { 
        currentPulsingFields = new List<VisualField>();

        foreach (var line in level.Fields) {
            foreach (var field in line) {
                if(field.Durable > 0 && !field.Field.IsFinishField) {
                    currentPulsingFields.Add(field);
                }
            }
        }

        foreach (VisualField field in currentPulsingFields) {
            field.GetAnimationController().StartBlinkAnimation(1);
        }
    }

    public void PulseAvailableFields(float multipier) {
        currentPulsingFields = new List<VisualField>();
        // The provider's list replaces the empty one allocated on the line above.
        currentPulsingFields = player.GetAvailableMoves();

        foreach(VisualField field in currentPulsingFields) {
            field.GetAnimationController().StartBlinkAnimation(multipier);
        }
    }

    public void GrowUpFields(float multipier) {
        currentPulsingFields = new List<VisualField>();
        currentPulsingFields = player.GetAvailableMoves();

        foreach (VisualField field in currentPulsingFields) {
            field.GetAnimationController().StartGrowUp(multipier);
        }
    }

    public void DecreaseFields() {
        currentPulsingFields = new List<VisualField>();
        currentPulsingFields = player.GetAvailableMoves();

        foreach (VisualField field in currentPulsingFields) {
            // A factor of zero removes the grow-up offset. An idle field returns to its default
            // size at once, and an animating one returns to it from the next Pulse frame.
            field.GetAnimationController().StartGrowUp(0);
        }
    }
}
