using System.Collections;

/// <summary>
/// Work SceneLoader runs as a coroutine around a scene load.
/// </summary>
public interface ISceneCor
{
    IEnumerator Worker();
}
