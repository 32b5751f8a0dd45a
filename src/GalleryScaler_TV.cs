/*
 * Scales the object along an animation curve by its horizontal distance from a camera: every frame
 * while enabled, and back to the default scale when disabled.
 */
using UnityEngine;

public class GalleryScaler_TV: MonoBehaviour {

    [SerializeField]
    AnimationCurve scaleCurve;

    [SerializeField] 
    float distance;

    [SerializeField]
    Vector3 defaultScale;

    Transform mainCamera;

    public void TurnOn(Transform cameraa)
    {
        this.mainCamera = cameraa;
        enabled = true;
        Refresh();
    }

    public void Disable()
    {
        transform.localScale = defaultScale;
        enabled = false;
    }

	void Update () {
        Refresh();
    }

    void Refresh()
    {
        // Only the x axis counts; with distance 10 and a gap of 5, InverseLerp gives phase 0.5,
        // and gaps beyond distance clamp to 1.
        float dist = Mathf.Abs(mainCamera.position.x - transform.position.x);
        float phase = Mathf.InverseLerp(0, distance, dist);
        float scale = scaleCurve.Evaluate(phase);
        transform.localScale = defaultScale * scale;
    }
}
