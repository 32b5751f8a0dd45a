/*
 * Counts a Text label from one integer to another, one step every oneNumberDuration seconds. With
 * each new value, the label's scale and alpha pulse along their curves. Animate restarts the
 * count, and the coroutine calls onEnd after showing the final value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CountingAnimation : MonoBehaviour
{
    [SerializeField]
    Text text;

    [SerializeField]
    GameObject numberPrefab;

    [SerializeField]
    AnimationCurve sizeCurve;

    [SerializeField]
    float sizeScaler;

    [SerializeField]
    AnimationCurve alphaCurve;

    [SerializeField]
    float oneNumberDuration;

    List<AnimatedNumber> numbers;
    bool spawningCompleted = true;

    public void Animate(int from, int to, System.Action onEnd)
    {
        // Clear stops the running coroutine, so a count that is interrupted never calls its onEnd.
        Clear();
        StartCoroutine(AnimationCor(from, to, onEnd));
    }

    void Clear()
    {
        spawningCompleted = true;

        StopAllCoroutines();
        if (numbers != null)
        {
            foreach (AnimatedNumber number in numbers)
            {
                if (number.obj != null)
                {
                    Destroy(number.obj);
                }
            }
            numbers.Clear();
        }
    }

    IEnumerator AnimationCor(int from, int to, System.Action onEnd)
    {
        var defaultScale = text.transform.localScale;
        int difference = Mathf.Abs(to - from);
        // Example: from 3 to 7 gives difference 4, steps at phase 0.25, 0.5, 0.75 and 1, and a
        // total time of 4 × oneNumberDuration.
        float changeNumberPhase = 1f / difference;
        float nextPhaseToChangeNumber = changeNumberPhase;
        float phase = 0;
        float numberPhase = 0;
        int current = from;
        float duration = difference * oneNumberDuration;
        text.text = current.ToString();

        while (phase < 1f)
        {
            phase += Time.deltaTime / duration;
            // numberPhase goes from 0 to about 1 within each value and resets at every step, so
            // size and alpha pulse once per value shown.
            numberPhase += Time.deltaTime / duration * difference;

            text.transform.localScale = defaultScale + Vector3.one * sizeCurve.Evaluate(numberPhase) * sizeScaler;
            text.color = text.color.ChangeA(alphaCurve.Evaluate(numberPhase));

            if (phase >= nextPhaseToChangeNumber)
            {
                numberPhase = 0;
                current += System.Math.Sign(to - from);
                text.text = current.ToString();
                nextPhaseToChangeNumber += changeNumberPhase;
            }
            yield return null;
        }
        // After the loop, the final value, base scale and full alpha are set regardless of the
        // last frame.
        SetText(to);
        text.transform.localScale = defaultScale + Vector3.one * sizeCurve.Evaluate(0) * sizeScaler;
        text.color = text.color.ChangeA(1);
        // onEnd is invoked without a null check, so callers must pass a delegate.
        onEnd();
    }

    void SetText(int number)
    {
        text.text = number.ToString();
    }

    class AnimatedNumber
    {
        public GameObject obj;
        public Text text;
        public float phase;

        public AnimatedNumber(GameObject number, int fontSize, Color color, int from)
        {
            obj = number;
            text = number.GetComponent<Text>();
            text.fontSize = fontSize;
            text.color = color;
            text.text = from.ToString();
            phase = 0;
        }
    }
}
