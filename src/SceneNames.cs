/// <summary>
/// Holds scene names. The scenes-director and cross-promotion names are fixed constants. The
/// loading, store, levels and start names are fetched from SceneNameController by base name on
/// every read, so they follow whatever it returns.
/// </summary>
public class SceneNames : UnityEngine.MonoBehaviour {
    #region Single scenes

    public const string SCENES_DIRECTOR_SCENE = "ScenesDirectorScene";
    public const string CROSS_PROMOTION_SCENE = "CrossPromotionScene";
    
    #endregion

    #region Additive scenes

    public static string LOADING_SCENE {
        get { return SceneNameController.GetSceneName("LoadingScene"); }
    }
    
    public static string INAPP_STORE_SCENE {
        get { return SceneNameController.GetSceneName("InappStoreScene"); }
    }
    
    public static string LEVELS_SCENE {
        get { return SceneNameController.GetSceneName("LevelsScene"); }
    }
    
    public static string START_SCENE {
        get { return SceneNameController.GetSceneName("StartScene"); }
    }
    #endregion
}
