/// <summary>
/// Base for components that blend between the layout as authored (panoramic) and a squared layout
/// by the screen-ratio factor from CommonMethods.
/// </summary>
public abstract class RatioDependent : UnityEngine.MonoBehaviour {
    private void Awake() {
        Initialize();
        Refresh();
    }

    protected virtual void Initialize() {}

    protected float GetLerpFactor() {
        return CommonMethods.GetRatioFactor();
    }

    protected virtual void Refresh() {}
    
    /// <summary>
    /// Initialize re-reads the current values as the baseline, so a repeated call builds on values
    /// already adjusted by the previous Refresh.
    /// </summary>
    public void ForceRefresh() {
        Initialize();
        Refresh();
    }
}
