public class BundlesSceneManager_TV : BundlesSceneManager {
    public override void OpenBundles() {
        base.OpenBundles();
        
        // Registered after the base opens, so the remote back key returns to the start scene.
        Singleton<BackButtonSupport_TV>.Instance.Add(OnBackButtonClicked);
    }

    public override void OnOpenLevelsButtonClicked(int bundlePackID, int bundleID, bool skip) {
        base.OnOpenLevelsButtonClicked(bundlePackID, bundleID, skip);
        // Clears the back handlers when leaving for the levels scene so this screen's handler
        // cannot fire there.
        Singleton<BackButtonSupport_TV>.Instance.Clear();
    }

    public override void OnBackButtonClicked() {
        // Cleared before the base call so the handler is gone before the director switches scenes.
        Singleton<BackButtonSupport_TV>.Instance.Clear();
        base.OnBackButtonClicked();
    }
}
