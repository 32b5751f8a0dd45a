/// <summary>
/// A per-axis ratio scale: the x and y of the scale read in Initialize are multiplied by the
/// components of a vector blended from (1,1) toward squaredScale, clamped unless extrapolate is
/// set. For example, squaredScale (0.5,1) at factor 1 halves x and keeps y.
/// </summary>
public class RatioScaleNotUniform : RatioDependent {
    [UnityEngine.SerializeField]
    private UnityEngine.Vector2 squaredScale = UnityEngine.Vector2.one;
    [UnityEngine.SerializeField]
    private bool extrapolate = false;
    private UnityEngine.Vector3 panoramicScale;

    protected override void Initialize() {
        panoramicScale = transform.localScale;
    }

    protected override void Refresh() {
        UnityEngine.Vector2 squaredScale;
        if (!extrapolate) {
            squaredScale = UnityEngine.Vector2.Lerp(UnityEngine.Vector2.one, this.squaredScale, GetLerpFactor());
        } else {
            squaredScale = UnityEngine.Vector2.LerpUnclamped(UnityEngine.Vector2.one, this.squaredScale, GetLerpFactor());
        }

        transform.localScale = panoramicScale.MultiplyX(squaredScale.x).MultiplyY(squaredScale.y);
    }
}
