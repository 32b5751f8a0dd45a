/*
 * Each frame, passes the scroll phase to this sprite's own material copy. It also scales the
 * shader's X and Y sizes from the values read in Awake, using the current level visual's first
 * child scale.
 */
using UnityEngine;

public class GUI_ShadowCornersShaderAdjuster : MonoBehaviour {
    #region Properties
    [SerializeField]
    LevelsGalleryScroll scroll;

    [SerializeField]
    Gallery gallery;
    #endregion

    Material material;

    float startSizeX;
    float startSizeY;

    #region Sys
    void Awake() {
        SpriteRenderer rend = GetComponent<SpriteRenderer>();
        material = new Material(rend.material);
        rend.material = material;

        startSizeX = material.GetFloat("_SizeX");
        startSizeY = material.GetFloat("_SizeY");
    }

    #region Misc
    void Update() {
        material.SetFloat("_Phase", scroll.GetPhase());

        // Skips resizing when there is no level, no visual or no child, keeping the last sizes.
        if (gallery.CurrentLevel != null && gallery.CurrentLevel.Visual != null && gallery.CurrentLevel.Visual.transform.childCount > 0 && gallery.CurrentLevel.Visual.transform.GetChild(0) != null) {
            Vector3 scale = gallery.CurrentLevel.Visual.transform.GetChild(0).localScale;
            material.SetFloat("_SizeX", startSizeX * scale.x);
            // Both sizes use the x scale; for example, start sizes 1 and 2 at scale 0.5 become 0.5
            // and 1.
            material.SetFloat("_SizeY", startSizeY * scale.x);
        }
    }
    #endregion
    #endregion
}
