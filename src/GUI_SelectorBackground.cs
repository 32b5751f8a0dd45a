/*
 * Feeds the current bundle's HSV background texture and its h, s and v values into the sprite's
 * material. This happens on enable, on every bundle selection, and each frame while the database's
 * runtime background update flag is set.
 */
using I2.Loc;
using UnityEngine;

public class GUI_SelectorBackground : MonoBehaviour {

    [SerializeField]
    SpriteRenderer spriteRenderer;

    void Awake() {
        // Works on a copy so property changes affect this renderer and not the shared material
        // asset.
        spriteRenderer.material = new Material(spriteRenderer.material);
    }

    void OnEnable() {
        Refresh();

        BundlesSceneManager.OnBundleSelect += Refresh;
    }

    void OnDisable() {
        BundlesSceneManager.OnBundleSelect -= Refresh;
    }

    #region Misc
    void Update() {
        if (DBs.BundlePackInfosDB.UpdateBgInRuntime) {
            Refresh();
        }
    }

    public void Refresh() {
        BundleColorsInfo colors = DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors();
        spriteRenderer.material.SetTexture("_MainTexture", colors.HsvGalleryBgSprite.texture);
        spriteRenderer.material.SetFloat("_H", colors.HsvValues.h);
        spriteRenderer.material.SetFloat("_S", colors.HsvValues.s);
        spriteRenderer.material.SetFloat("_V", colors.HsvValues.v);
    }
    #endregion
}
