/*
 * Keeps a full-screen fade and the lamp shadows in step with two animations. The fade turns on and
 * the shadows turn off when the light-on or light-off animation starts, and the state reverses
 * when the light-on animation ends. The handlers are attached only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LampController : MonoBehaviour {
	[SerializeField] private BaseAnimation ligthOnAnimation;
	[SerializeField] private BaseAnimation ligthOffAnimation;

	[SerializeField] private GameObject fullScreenFade;
	[SerializeField] private GameObject[] lampShadows;

	private void OnEnable() {
		ligthOnAnimation.OnAnimationStart += PrepareToLightOn;
		ligthOnAnimation.OnAnimationEnd += TurnOnLight;
		ligthOffAnimation.OnAnimationStart += TurnOffLight;
	}

	private void OnDisable() {
		ligthOnAnimation.OnAnimationStart -= PrepareToLightOn;
		ligthOnAnimation.OnAnimationEnd -= TurnOnLight;
		ligthOffAnimation.OnAnimationStart -= TurnOffLight;
	}

	
	/// <summary>
	/// Sets the same state as PrepareToLightOn, so either start event gives the dark look.
	/// </summary>
	private void TurnOffLight() {
		fullScreenFade.SetActive(true);
		lampShadows.SetActive(false);
	}

	private void PrepareToLightOn() {
		fullScreenFade.SetActive(true);
		lampShadows.SetActive(false);
	}

	/// <summary>
	/// Runs only at the end of the light-on animation, so the lit state waits for that animation to
	/// finish.
	/// </summary>
	private void TurnOnLight() {
		fullScreenFade.SetActive(false);
		lampShadows.SetActive(true);
	}
}
