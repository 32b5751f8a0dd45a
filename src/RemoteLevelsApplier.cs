/// <summary>
/// Writes remote level overrides into the bundle pack database. When the parsed list is valid, it
/// handles each entry whose level the player has not completed and which exists in the database.
/// For such an entry, it replaces that level's data only if it differs from the current string.
/// </summary>
public class RemoteLevelsApplier {
    public void Apply() {
        var data = new RemoteOverrideLevels();

        if (data.IsValid) {
            var levels = data.Data;
            foreach (var remoteLevel in levels) {
                if (!Singleton<PrefsDataFacade>.Instance.IsLevelCompleted(remoteLevel.packID, remoteLevel.bundleID, remoteLevel.levelID)) {
                    // only override incomplete levels
                    if (DBs.BundlePackInfosDB.ExistLevel(remoteLevel.packID, remoteLevel.bundleID, remoteLevel.levelID)) {
                        var currentLevels = DBs.BundlePackInfosDB.BundlePackInfos[remoteLevel.packID].BundleInfos[remoteLevel.bundleID].LevelsInfo;

                        if (currentLevels.Levels[remoteLevel.levelID] != remoteLevel.serializedData) {
                            currentLevels.SetLevel(remoteLevel.levelID, remoteLevel.serializedData);
                        }
                    }
                }
            }
        }
    }
}
