/// <summary>
/// Parses the remote overridden-levels parameter into RemoteLevel entries. A trailing '/' is
/// trimmed and the rest is split on '/'. Each entry reads as 'pack-bundle-level_data'; e.g.
/// '0-2-5_abc' gives pack 0, bundle 2, level 5 with data 'abc'. A bad entry is logged and skipped,
/// so the others still load. The result is valid only if at least one entry parsed.
/// </summary>
public class RemoteOverrideLevels : RemoteData<System.Collections.Generic.List<RemoteLevel>> {
    public RemoteOverrideLevels() : base(GTMParameters.OverriddenLevels) { }

    protected override void ParseRemoteData(string stringData) {
        IsValid = true;
        Data = new System.Collections.Generic.List<RemoteLevel>();

        try {
            stringData = stringData.TrimEnd('/');
            var levelsArr = stringData.Split('/');

            foreach (var t in levelsArr) {
                try {
                    var spl = t.Split('_');

                    var ids = spl[0].Split('-');

                    var packID = int.Parse(ids[0]);
                    var bundleID = int.Parse(ids[1]);
                    var levelID = int.Parse(ids[2]);
                    Data.Add(new RemoteLevel(packID, bundleID, levelID, spl[1]));
                } catch (System.Exception) {
                    UnityEngine.Debug.LogWarning("Failed to deserialize level data from GTM");
                }
            }
        } catch (System.Exception) {
            UnityEngine.Debug.LogWarning("Error when parsing remote mascotsOrder!");
            IsValid = false;
        }

        if (Data.Count == 0) {
            IsValid = false;
        }
    }
}
