/*
 * Colors the player sprite, either with the current bundle's player-and-finish color on Restart or
 * with an explicit color.
 */
using UnityEngine;

public class PlayerColor : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer sprite;

	public void Restart()
	{
		sprite.color = DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors().PlayerAndFinishColor;
	}

	public void SetColor(Color color)
	{
		sprite.color = color;
	}
}
