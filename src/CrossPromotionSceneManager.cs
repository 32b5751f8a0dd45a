/*
 * Keeps the cross-promotion director and passes it on to the serialized cross-promotion manager
 * during Init.
 */
using UnityEngine;

public class CrossPromotionSceneManager : MonoBehaviour {
    [SerializeField] private CrossPromotionManager crossPromotionManager;
    private ICrossPromotionSceneDirector director;
    
    public void Init(ICrossPromotionSceneDirector director) {
        this.director = director;
        crossPromotionManager.Init(director);
    }
}
