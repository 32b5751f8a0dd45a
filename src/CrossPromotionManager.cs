using UnityEngine;

/// <summary>
/// The promotion screen shown before the loading scene; when it is done it asks the director to
/// open the loading scene.
/// </summary>
public class CrossPromotionManager : MonoBehaviour
{
    public void Init(ICrossPromotionSceneDirector director)
    {
        director.OpenLoadingScene();
    }
}
