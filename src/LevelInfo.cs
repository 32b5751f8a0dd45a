/// <summary>
/// Locates one level by pack, bundle and index, and derives its lock state from saved completion
/// flags. A completed level is Unclocked, a level whose predecessor is completed is Available, and
/// any other level is Lock. State re-reads the saved data on every access, while LastState keeps
/// the value from construction or from the last RefreshCacheState call.
/// </summary>
public class LevelInfo {
    #region Properties
    public LevelState LastState {
        get;
        private set;
    }

    public LevelState State {
        get {
            return GetLevelState();
        }
    }

    public int LevelID {
        get;
        private set;
    }

    public int BundleID {
        get;
        private set;
    }

    public int BundlePackID {
        get;
        private set;
    }
    #endregion

    public LevelInfo(int bundlePackID, int bundleID, int levelID) {
        this.LevelID = levelID;
        this.BundleID = bundleID;
        this.BundlePackID = bundlePackID;
        RefreshCacheState();
    }

    public void RefreshCacheState() {
        this.LastState = GetLevelState();
    }

    private LevelState GetLevelState() {
        // For level 0 this queries index -1.
        bool prevCompleted = Singleton<PrefsDataFacade>.Instance.IsLevelCompleted(BundlePackID, BundleID, LevelID - 1);
        bool isMeCompleted = Singleton<PrefsDataFacade>.Instance.IsLevelCompleted(BundlePackID, BundleID, LevelID);

        // Completion is checked first, so a completed level stays Unclocked whatever its
        // predecessor's state.
        if (isMeCompleted) {
            return LevelState.Unclocked;
        }
        if (prevCompleted) {
            return LevelState.Available;
        }
        return LevelState.Lock;
    }
}
