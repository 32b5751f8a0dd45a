public class BundlesSceneManager_TV : BundlesSceneManager {
    public override void OpenBundles() {
        base.OpenBundles();
        
        // Registered after the base opens, so the remote back key returns to the start scene; a
        // rebuild runs this again, so the earlier registration is taken back first.
        Singleton<BackButtonSupport_TV>.Instance.Remove(OnBackButtonClicked);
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
