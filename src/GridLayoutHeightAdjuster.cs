/*
 * Keeps this RectTransform sized to its GridLayoutGroup's minimum size, checking every frame, and
 * fades its CanvasGroup in on each enable. On a resize it can also shift the content relative to
 * its parent and stop the parent ScrollRect's motion.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GridLayoutHeightAdjuster : MonoBehaviour
{
    [SerializeField]
    bool alignToTop = true;

    [SerializeField]
    ScrollRect parentScrollRect;
    
    [SerializeField]
    AnimationCurve alphaCurve;
    
    [SerializeField]
    float duration = 0.15f;

    float actualWidth = 0;
    float actualHeight = 0;
    
    GridLayoutGroup gridLayoutGroup;
    CanvasGroup canvasGroup;

    void Awake()
    {
        gridLayoutGroup = GetComponent<GridLayoutGroup>();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    void OnDisable()
    {
        // Resetting alpha to 0 makes the next enable fade in from fully transparent.
        GetComponent<CanvasGroup>().alpha = 0;
        StopAllCoroutines();
    }
    
    void OnEnable()
    {
        StartCoroutine(AlphaAnimCor());
    }

    void Start()
    {
        Refresh(true);
    }

    void Update()
    {
        Refresh();
    }

    public void Refresh(bool force = false)
    {
        // The approximate comparison skips resizes caused by float noise; force lets Start apply
        // the size even when it already equals the zero defaults.
        if (force || (!Mathf.Approximately(actualWidth, gridLayoutGroup.minWidth) || !Mathf.Approximately(actualHeight, gridLayoutGroup.minHeight)))
        {
            RectTransform rectTransform = GetComponent<RectTransform>();
            actualWidth = gridLayoutGroup.minWidth;
            actualHeight = gridLayoutGroup.minHeight;
            rectTransform.sizeDelta = new Vector2(actualWidth, actualHeight);

            if (alignToTop)
            {
                // Shifts down by half the height overflow; content 1000 high in a 600 parent gives
                // y = -200.
                float yPos = -(rectTransform.sizeDelta.y - transform.parent.GetComponent<RectTransform>().sizeDelta.y) / 2;
                rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, yPos);
                parentScrollRect.velocity = Vector2.zero;
            }

            // Toggling the group off and on marks its layout for a rebuild.
            gridLayoutGroup.enabled = false;
            gridLayoutGroup.enabled = true;
        }
    }

    IEnumerator AlphaAnimCor()
    {
        // Skips one frame before fading; at duration 0.15 and 60 fps, phase grows by about 0.11
        // per frame.
        yield return null;
        float phase = 0;
        while (phase < 1)
        {
            phase += Time.deltaTime / duration;
            canvasGroup.alpha = alphaCurve.Evaluate(phase);
            yield return null;
        }
    }
}
