/*
 * Plays the configured sound through SoundManager when an animation calls OnStartAnimTrigger.
 */
using UnityEngine;


public class SoundTriggeredByAnimation : UnityEngine.MonoBehaviour, BaseAnimationTriggerable
{
	[SerializeField]
	private SoundType soundType;



	public void OnStartAnimTrigger()
	{
		Singleton<SoundManager>.Instance.PlaySoundFromSoundTriggeredByAnimation(this.soundType);
	}
}
