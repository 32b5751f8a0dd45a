/// <summary>
/// Blends the RectTransform's size from the size read in Initialize toward
/// squaredRectWidthAndHeight by the ratio factor, clamped to 0..1; e.g. 800x600 toward 1000x1000 at
/// 0.5 gives 900x800.
/// </summary>
public class RatioRectSize : RatioDependent {
    [UnityEngine.SerializeField]
    private UnityEngine.Vector2 squaredRectWidthAndHeight = new UnityEngine.Vector2(1000.0f, 1000.0f);
    private UnityEngine.Vector3 panoramicRectWidthAndHeight;
    private UnityEngine.RectTransform rectTransform;

    protected override void Initialize() {
        rectTransform = this.GetComponent<UnityEngine.RectTransform>();
        panoramicRectWidthAndHeight = rectTransform.sizeDelta;
    }

    protected override void Refresh() {
        var squared = UnityEngine.Vector2.Lerp(panoramicRectWidthAndHeight, squaredRectWidthAndHeight, GetLerpFactor());
        rectTransform.sizeDelta = squared;
    }
}
