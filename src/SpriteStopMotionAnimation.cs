using UnityEngine;


/// <summary>
/// Shows stop-motion frames on a SpriteRenderer; runs in edit mode too.
/// </summary>
[ExecuteInEditMode]
public class SpriteStopMotionAnimation : StopMotionAnimation
{
	[SerializeField]
	private SpriteRenderer renderer;
	[SerializeField]
	private SpriteRenderer spriteRenderer;



	private void OnEnable()
	{
		// Mirrors renderer into spriteRenderer on each enable.
		this.spriteRenderer = this.renderer;
	}



	protected override void RefreshSprite( Sprite sprite)
	{
		this.renderer.sprite = sprite;
	}
}
