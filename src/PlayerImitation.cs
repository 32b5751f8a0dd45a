/*
 * Pooled sprite copy of the player. Init sets a fixed scale, plays either the whole sprite
 * sequence or only its last frame, and colors the copy like the level's end field. The animation
 * is restarted before the object returns to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerImitation : PoolingObject<PlayerImitation>
{
	[SerializeField]
	private List<Sprite> sprites;

	[SerializeField]
	private StopMotionAnimation spriteAnimation;

	[SerializeField]
	private PlayerColor playerColor;

	[SerializeField]
	private float defaultScale = 0.75f;

	public void Init(VisualLevel level, bool animation)
	{
		base.transform.localScale = Vector3.one * defaultScale;
		if (animation)
		{
			spriteAnimation.Run(sprites);
		}
		else
		{
			spriteAnimation.Run(sprites.Last());
		}
		playerColor.SetColor(level.EndField.FieldSprite.NormalColor);
	}

	protected override void BeforeReturnToPool()
	{
		base.BeforeReturnToPool();
		spriteAnimation.Restart();
	}
}
