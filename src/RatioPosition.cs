/// <summary>
/// Moves an element by an offset that grows with the screen-ratio factor. Initialize records the
/// starting position, either the anchored position or the local position, depending on
/// positionType. Refresh adds squaredPosOffset scaled by the factor to that recorded position, so
/// repeated refreshes do not add up. Lerp clamps the factor to 0..1, while extrapolate uses
/// LerpUnclamped. For example, an offset of (0,40,0) at factor 0.5 adds (0,20,0), and at 1.5 with
/// extrapolate it adds (0,60,0).
/// </summary>
public class RatioPosition : RatioDependent {
    public enum PositionType {
        Anchored,
        Local
    }

    [UnityEngine.SerializeField] private PositionType positionType;
    [UnityEngine.SerializeField] private UnityEngine.Vector3 squaredPosOffset;
    [UnityEngine.SerializeField] private bool extrapolate = false;
    private UnityEngine.Vector3 panoramicPos;
    private UnityEngine.RectTransform rectTransform;


    protected override void Initialize() {
        if (positionType == PositionType.Anchored) {
            rectTransform = GetComponent<UnityEngine.RectTransform>();
            panoramicPos = rectTransform.anchoredPosition;
        } else {
            panoramicPos = transform.localPosition;
        }
    }

    protected override void Refresh() {
        if (positionType == PositionType.Anchored) {
            UnityEngine.Vector3 squaredPos;
            if (!extrapolate) {
                squaredPos = UnityEngine.Vector3.Lerp(UnityEngine.Vector3.zero, squaredPosOffset, GetLerpFactor());
            } else {
                squaredPos = UnityEngine.Vector3.LerpUnclamped(UnityEngine.Vector3.zero, squaredPosOffset, GetLerpFactor());
            }

            rectTransform.anchoredPosition = panoramicPos + squaredPos;
        } else if (positionType == PositionType.Local) {
            UnityEngine.Vector3 squaredPos;
            if (!extrapolate) {
                squaredPos = UnityEngine.Vector3.Lerp(UnityEngine.Vector3.zero, squaredPosOffset, GetLerpFactor());
            } else {
                squaredPos = UnityEngine.Vector3.LerpUnclamped(UnityEngine.Vector3.zero, squaredPosOffset, GetLerpFactor());
            }
            
            transform.localPosition = panoramicPos + squaredPos;
        }
    }
}
