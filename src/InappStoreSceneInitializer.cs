/// <summary>
/// Forwards the director, the video-hints flag and the requested page from Init straight to the
/// store scene manager.
/// </summary>
public class InappStoreSceneInitializer : GenericSceneInitializer<InappStoreSceneInitializer, IInappStoreSceneDirector, InappStoreSceneManager> {
    public void Init(IInappStoreSceneDirector director, bool showVideoHints, IAPStorePageType page) {
        manager.Init(director, showVideoHints, page);
    }
}
