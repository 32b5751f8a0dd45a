using UnityEngine;

/// <summary>
/// The promotion screen shown before the loading scene: its panel stays up until the user opens
/// the promoted link or skips it, and either way the director then opens the loading scene.
/// </summary>
public class CrossPromotionManager : MonoBehaviour
{
    [SerializeField]
    private GameObject panel;

    private ICrossPromotionSceneDirector director;

    public void Init(ICrossPromotionSceneDirector director)
    {
        this.director = director;
        panel.SetActive(true);
    }

    public void OnOpenLinkButtonClicked()
    {
        Application.OpenURL(GTMParameters.CrossPromoLink);
        director.OpenLoadingScene();
    }

    public void OnCloseButtonClicked()
    {
        director.OpenLoadingScene();
    }
}
