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
    /// Applies the current ratio to the baseline read in Awake, so a repeated call gives the same
    /// layout.
    /// </summary>
    public void ForceRefresh() {
        Refresh();
    }
}
