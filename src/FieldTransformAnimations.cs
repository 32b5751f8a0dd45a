/*
 * Animates a field's scale with coroutines: an entry grow-in, a one-shot blink, a looping pulse
 * with its shrink-out, and a static grow-up offset. Only one coroutine is tracked in
 * currentAnimation. Entry and blink start only when none is running, while the loop methods stop
 * the current one first. couldAnimate is cleared by OnPlayerEnter and set by OnPlayerExit, and it
 * ends every loop early unless Entry is forced. Init must run before any animation because it sets
 * defaultScale, which StopCurrentAnimation restores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FieldTransformAnimations : MonoBehaviour
{
    [Header("BlinkAnimation")]
    [SerializeField] private AnimationCurve blinkCurve;
    [SerializeField] private float blinkDuration;    
    [SerializeField] private float maxBlinkScaleRatio;

    [Header("EntryAnimation")]
    [SerializeField] private AnimationCurve entryAnimationCurve;
    [SerializeField] private float entryDuration;

    [Header("LoopPulseAnimation")]
    [SerializeField] private AnimationCurve loopPulseCurve;
    [SerializeField] private float loopDuration;
    
    [SerializeField] private AnimationCurve loopEndCurve;
    [SerializeField] private float loopEndDuration;

    [SerializeField] private float growUpMultipier;
    private Vector3 defaultScale;    
    /// <summary>
    /// Cleared while the player stands on the field; every coroutine loop checks it.
    /// </summary>
    private bool couldAnimate;

    /// <summary>
    /// Handle of the running coroutine, or null when idle; the start methods also use it as a busy
    /// flag.
    /// </summary>
    private Coroutine currentAnimation;
    /// <summary>
    /// Extra uniform scale added on top of the default size by StartGrowUp and by each Pulse frame.
    /// </summary>
    private float growUpValue;

    public void Init(float defaultScale) {
        StopCurrentAnimation();

        this.defaultScale = Vector3.one * defaultScale;
        couldAnimate = true;
        growUpValue = 0;
    }

    public void OnPlayerEnter() {
        couldAnimate = false;
    }

    public void OnPlayerExit() {
        couldAnimate = true;
    }

    public void Hide() {
        StopCurrentAnimation();
        growUpValue = 0;
        transform.localScale = Vector3.zero;
    }

    public void Show() {
        growUpValue = 0;
        transform.localScale = defaultScale;
    }

    public void StartEntryAnimation(bool force) {
        if (currentAnimation == null) {
            currentAnimation = StartCoroutine(Entry(force));
        }
    }

    public void StartBlinkAnimation(float multipier) {
        if (currentAnimation == null) {
            currentAnimation = StartCoroutine(Pulse(multipier));
        }
    }

    /// <summary>
    /// While an animation runs, only the offset is stored, and Pulse adds it each frame.
    /// </summary>
    public void StartGrowUp(float growUpFactor) {
        if (currentAnimation == null) {
            growUpValue = growUpFactor * growUpMultipier;
            transform.localScale = defaultScale + Vector3.one * growUpValue;
        } else {
            growUpValue = growUpFactor * growUpMultipier;
        }
    }

    public void StartLoopBlink(float delay) {
        StopCurrentAnimation();
        transform.localScale = Vector3.zero;
        // The random extra delay of up to one second keeps fields that start in the same frame out
        // of step.
        currentAnimation = StartCoroutine(LoopPulse(delay + Random.Range(0f, 1f)));
    }

    public void EndLoopBlink() {
        StopCurrentAnimation();
        currentAnimation = StartCoroutine(LoopEnd());
    }

    private IEnumerator Pulse(float multipier) {
        float phase = 0;

        while(phase <= 1 && couldAnimate) {
            phase += Time.deltaTime / blinkDuration;
            // LerpUnclamped lets curve values outside 0 to 1 overshoot. With maxBlinkScaleRatio
            // 0.2 and multiplier 1, a curve value of 1 adds 0.2 to each axis.
            var resultScale = Vector3.LerpUnclamped(defaultScale, defaultScale + Vector3.one * maxBlinkScaleRatio * multipier, blinkCurve.Evaluate(phase));
            transform.localScale = resultScale + Vector3.one * growUpValue;
            yield return null;
        }

        StopCurrentAnimation();
    }

    private IEnumerator LoopPulse(float randomDelay) {
        yield return new WaitForSeconds(randomDelay);
        float phase = 0;
        transform.localScale = Vector3.zero;
        while (phase <= 1 && couldAnimate) {
            // The grow-in here advances at one phase unit per second, whatever entryDuration is.
            phase += Time.deltaTime;
            var resultScale = Vector3.LerpUnclamped(Vector3.zero, defaultScale, entryAnimationCurve.Evaluate(phase));
            transform.localScale = resultScale;
            yield return null;
        }

        phase = 0;
        while (couldAnimate) {
            phase += Time.deltaTime / loopDuration;
            var resultScale = Vector3.LerpUnclamped(Vector3.zero, defaultScale, loopPulseCurve.Evaluate(phase));
            transform.localScale = resultScale;
            // Wrapping the phase makes the pulse repeat, so this loop ends only when couldAnimate
            // turns false.
            phase %= 1;
            yield return null;
        }

        StopCurrentAnimation();
    }

    private IEnumerator LoopEnd() {
        float phase = 0;
        // Shrinks from whatever scale the loop left behind, not from defaultScale.
        var startScale = transform.localScale;
        while (phase <= 1 && couldAnimate) {
            phase += Time.deltaTime/loopEndDuration;
            var resultScale = Vector3.LerpUnclamped(Vector3.zero, startScale, loopEndCurve.Evaluate(phase));
            transform.localScale = resultScale;
            yield return null;
        }

        StopCurrentAnimation();
    }


    private IEnumerator Entry(bool force) {
        float phase = 0;
        transform.localScale = Vector3.zero;

        // force lets the entry finish even while the player is on the field.
        while(phase <= 1 && (couldAnimate || force)) {
            phase += Time.deltaTime / entryDuration;
            var resultScale = Vector3.LerpUnclamped(Vector3.zero, defaultScale, entryAnimationCurve.Evaluate(phase));
            transform.localScale = resultScale;
            yield return null;
        }

        StopCurrentAnimation();
    }

    private void StopCurrentAnimation() {
        if(currentAnimation != null) {
            StopCoroutine(currentAnimation);
            // Every coroutine calls this method when it ends, so each finished animation, the
            // LoopEnd shrink included, snaps back to defaultScale without the grow-up offset.
            transform.localScale = defaultScale;
        }
        currentAnimation = null;
    }


}
