/// <summary>
/// Forwards the cross-promotion director passed to Init on to the serialized scene manager.
/// </summary>
public class CrossPromotionSceneInitializer : GenericSceneInitializer<CrossPromotionSceneInitializer, ICrossPromotionSceneDirector, CrossPromotionSceneManager> {
    public void Init(ICrossPromotionSceneDirector director) {
        manager.Init(director);
    }
}
