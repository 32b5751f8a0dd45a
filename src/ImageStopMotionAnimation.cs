/*
 * Plays StopMotionAnimation frames on a UI Image by swapping its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageStopMotionAnimation : StopMotionAnimation
{
	[SerializeField]
	private UnityEngine.UI.Image image;



	protected override void RefreshSprite( Sprite sprite)
	{
		this.image.sprite = sprite;
	}
}
