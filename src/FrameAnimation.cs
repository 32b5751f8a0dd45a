/*
 * Drives the fade animations of a frame. Init resets the frame to unit scale at its parent's
 * origin. The fade-in restarts all background colors and then either plays the frame and shadow
 * fade-ins or jumps them to their end. The fade-out restarts the colors, plays the frame and
 * shadow fade-outs, and activates and plays the background fade-out.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrameAnimation : MonoBehaviour
{
	[SerializeField]
	private SpriteRendererAlphaAnimation frameFadeInAnimation;

	[SerializeField]
	private SpriteRendererAlphaAnimation frameFadeOutAnimation;

	[SerializeField]
	private SpriteRendererAlphaAnimation shadowFadeInAnimation;

	[SerializeField]
	private SpriteRendererAlphaAnimation shadowFadeOutAnimation;

	[SerializeField]
	private SpriteRendererAlphaAnimation backgroundFadeOutAnimation;

	[SerializeField]
	private List<CanvasColor> bgColors;

	public void Init()
	{
		base.transform.localScale = Vector3.one;
		base.transform.localPosition = Vector3.zero;
	}

	public void StartFadeInAnimation(bool useAnimations)
	{
		bgColors.ForEach(delegate(CanvasColor x)
		{
			x.Restart();
		});
		if (useAnimations)
		{
			frameFadeInAnimation.StartWithDelay(null);
			shadowFadeInAnimation.StartWithDelay(null);
		}
		else
		{
			frameFadeInAnimation.SkipToEnd();
			shadowFadeInAnimation.SkipToEnd();
		}
	}

	public void StartFadeOutAnimation()
	{
		bgColors.ForEach(delegate(CanvasColor x)
		{
			x.Restart();
		});
		frameFadeOutAnimation.StartWithDelay(null);
		shadowFadeOutAnimation.StartWithDelay(null);
		BackgroundFadeOut();
	}

	public void BackgroundFadeOut()
	{
		// The background animation's object is switched on here, and nothing in this class
		// switches it off again.
		backgroundFadeOutAnimation.gameObject.SetActive(true);
		backgroundFadeOutAnimation.StartWithDelay(null);
	}
}
