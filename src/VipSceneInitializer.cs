public class VipSceneInitializer : GenericSceneInitializer<VipSceneInitializer, IVipSceneDirector, VipSceneManager> {
    public void Init(IVipSceneDirector director) {
        manager.Init(director);
    }
}
