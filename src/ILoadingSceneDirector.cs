/// <summary>
/// What the loading scene may ask of the scenes director (nothing yet).
/// </summary>
public interface ILoadingSceneDirector
{
}
