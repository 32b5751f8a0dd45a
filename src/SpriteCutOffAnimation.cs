/*
 * Animates the material float _ClipValue on renderer from from to to along cutOffCurve over
 * duration seconds, and also runs in edit mode. Init resets the phase, stops playback and passes
 * the sprite's rect and texture-rect values plus a fixed 2048 atlas size to the material. Run
 * therefore sets running only after Init. Update advances the phase, and ControlAnimationEnd
 * either wraps it or stops and fires the callback.
 */
using System;
using System.Linq;
using UnityEngine;


[ExecuteInEditMode]
public class SpriteCutOffAnimation : UnityEngine.MonoBehaviour
{
	[SerializeField]
	private AnimationCurve cutOffCurve;
	[SerializeField]
	private SpriteRenderer renderer;
	[SerializeField]
	private SpriteRenderer spriteRenderer;
	private float from;
	private float to;
	private float duration;
	private bool running;
	private float phase;
	private bool loop;
	private bool reverse;
	private Action onAnimationEnd;



	private void OnEnable()
	{
		this.spriteRenderer = this.renderer;
	}



	public void Run( float from, float to, float duration, bool reverse, bool loop, Action onAnimationEndNew)
	{
		// A run that is interrupted still gets its end callback before it is replaced.
		if (this.running && this.onAnimationEnd != null) this.onAnimationEnd();

		this.onAnimationEnd = onAnimationEndNew;
		this.from = from;
		this.to = to;
		this.duration = duration;
		this.reverse = reverse;
		this.loop = loop;
		this.Init();
		this.running = true;
	}



	/// <summary>
	/// Drops the callback, clears reverse and rewinds to phase 0 without restarting playback.
	/// </summary>
	public void Restart()
	{
		this.onAnimationEnd = null;
		this.reverse = false;
		this.Init();
	}



	private void Init()
	{
		this.phase = 0;
		
		this.RefreshMaterial();

		this.running = false;

		// The sprite is read from the SpriteRenderer on this GameObject, which can differ from the
		// serialized renderer.
		SpriteRenderer spriteRenderer = this.GetComponent<SpriteRenderer>();
		this.renderer.material.SetFloat("_Width", spriteRenderer.sprite.rect.width);
		this.renderer.material.SetFloat("_Height", spriteRenderer.sprite.rect.height);
		this.renderer.material.SetFloat("_X", spriteRenderer.sprite.textureRect.x);
		this.renderer.material.SetFloat("_Y", spriteRenderer.sprite.textureRect.y);
		// The atlas size is fixed here; it is not read from the sprite's texture.
		float atlasSizeWidth = 2048;
		float atlasSizeHeight = 2048;
		this.renderer.material.SetFloat("_AtlasSizeWidth", atlasSizeWidth);
		this.renderer.material.SetFloat("_AtlasSizeHeight", atlasSizeHeight);
	}



	private void Update() 
	{
		if (this.running == true)
		{
			// The phase grows by the fraction of the duration that has elapsed: with duration 2
			// and a deltaTime of 0.5 it gains 0.25. Clamping means a looping run hits exactly 1,
			// which then wraps to 0, so any overshoot is discarded.
			this.phase += Time.deltaTime / this.duration;
			this.phase = Mathf.Clamp01(this.phase);

			this.RefreshMaterial();
			this.ControlAnimationEnd();
		}
	}



	private void RefreshMaterial()
	{
		if (this.renderer != null)
		{
			// In reverse the curve is read from 1 down to 0.
			float tempPhase = this.reverse == true ? 1 - this.phase : this.phase;
			this.renderer.material.SetFloat("_ClipValue", Mathf.Lerp(this.from, this.to, this.cutOffCurve.Evaluate(tempPhase)));
		}
	}



	private void ControlAnimationEnd()
	{
		if (this.loop)
		{
			this.phase %= 1;
		}
		else
		{
			// Without looping, the run stops once and fires the callback when the phase reaches 1.
			if (this.phase >= 1)
			{
				this.running = false;
				if (this.onAnimationEnd != null) this.onAnimationEnd();
			}
		}
	}
}
