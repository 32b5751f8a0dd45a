/// <summary>
/// Multiplies the scale read in Initialize by a factor blended from 1 toward squaredScale by the
/// ratio factor, clamped unless extrapolate is set; e.g. squaredScale 0.8 at factor 0.5 gives 0.9
/// of the original scale.
/// </summary>
public class RatioScale : RatioDependent {
    [UnityEngine.SerializeField]
    private float squaredScale = 1.0f;
    [UnityEngine.SerializeField]
    private bool extrapolate = false;
    private UnityEngine.Vector3 panoramicScale;

    protected override void Initialize() {
        panoramicScale = transform.localScale;
    }

    protected override void Refresh() {
        float squared;
        if (!extrapolate) {
            squared = UnityEngine.Mathf.Lerp(1, squaredScale, GetLerpFactor());
        } else {
            squared = UnityEngine.Mathf.LerpUnclamped(1, squaredScale, GetLerpFactor());   
        }
        

        transform.localScale = panoramicScale * squared;
    }
}
