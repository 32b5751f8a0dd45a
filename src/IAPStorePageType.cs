/// <summary>
/// Chooses which store page opens, hints or fuel, for ILevelsSceneDirector.OpenInappStoreScene.
/// </summary>
public enum IAPStorePageType
{
    Hints,
    Fuel
}
