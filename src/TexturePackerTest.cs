using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Cycles sprites on a SpriteRenderer at FPS on its own timer. It advances at most one frame per
/// Update: at 10 FPS a timer of 0.25 shows one frame and keeps 0.05.
/// </summary>
public class TexturePackerTest : UnityEngine.MonoBehaviour
{
	[SerializeField]
	private List<Sprite> sprites;
	[SerializeField]
	private SpriteRenderer spriteRenderer;
	[SerializeField]
	private float FPS;
	private int index;
	private float timer;



	private void Update()
	{
		this.timer += Time.deltaTime;

		if (this.timer > 1 / FPS)
		{
			this.timer %= 1 / FPS;
		
			this.spriteRenderer.sprite = this.sprites[this.index];
			this.index = (this.index + 1) % this.sprites.Count;
		}
	}
}
