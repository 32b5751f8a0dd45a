using UnityEngine;

/// <summary>
/// The game's settings assets, each loaded once from Resources under its type name.
/// </summary>
public static class DBs
{
    private static BundlePackInfosDB bundlePackInfosDB;
    private static CommonSettingsDB commonSettingsDB;
    private static ComboLevelsExperimentDB comboLevelsExperimentDB;
    private static ButtonStatesDB buttonStatesDB;
    private static PopupAnimationDB popupAnimationDB;
    private static Highlights_TV highlights_TV;

    public static BundlePackInfosDB BundlePackInfosDB
    {
        get { return Load(ref bundlePackInfosDB); }
    }

    public static CommonSettingsDB CommonSettingsDB
    {
        get { return Load(ref commonSettingsDB); }
    }

    public static ComboLevelsExperimentDB ComboLevelsExperimentDB
    {
        get { return Load(ref comboLevelsExperimentDB); }
    }

    public static ButtonStatesDB ButtonStatesDB
    {
        get { return Load(ref buttonStatesDB); }
    }

    public static PopupAnimationDB PopupAnimationDB
    {
        get { return Load(ref popupAnimationDB); }
    }

    public static Highlights_TV Highlights_TV
    {
        get { return Load(ref highlights_TV); }
    }

    /// <summary>
    /// Caches the asset after the first successful load. If no asset has that name, null comes back
    /// and the field stays null, so Resources is searched again on every later access.
    /// </summary>
    private static T Load<T>(ref T asset) where T : ScriptableObject
    {
        if (asset == null)
        {
            asset = Resources.Load<T>(typeof(T).Name);
        }
        return asset;
    }
}
