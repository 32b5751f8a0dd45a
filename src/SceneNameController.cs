/*
 * Returns the given scene name, with "_TV" appended whenever PlatformRecognition reports a
 * non-portrait TV screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneNameController : MonoBehaviour {
	public static string GetSceneName (string normalSceneName) {
		if (PlatformRecognition.IsTV) {
			normalSceneName = normalSceneName + "_TV";
		}

		return normalSceneName;
	}
}
