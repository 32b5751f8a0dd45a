/*
 * Plays a list of sprites frame by frame, and subclasses decide where each sprite is shown through
 * RefreshSprite. Init rewinds, shows the first frame and stops, so each Run sets running only
 * after calling Init. Update adds elapsed time and advances one frame per OneFrameTime. Playback
 * either wraps or stops, then pins the final frame and fires onAnimationEnd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public abstract class StopMotionAnimation : UnityEngine.MonoBehaviour
{
	[SerializeField]
	private bool startOnEnable;
	[SerializeField]
	private List<Sprite> sprites;
	[SerializeField]
	private bool loop;
	[SerializeField]
	private bool reverse;
	private float timer;
	private bool running;
	private int index;
	/// <summary>
	/// An early finish that only applies to forward, non-looping playback.
	/// </summary>
	private bool endFasterAnimation;
	public System.Action onAnimationEnd;

	[SerializeField]
	private int FPS = 24;



	/// <summary>
	/// At 24 FPS this is about 0.0417 s. When FPS is 0 it is infinity, so Update never advances a
	/// frame.
	/// </summary>
	public float OneFrameTime
	{
		get { return 1f / this.FPS; }
	}



	/// <summary>
	/// Each enable rewinds to the first frame and, if startOnEnable is set, starts with the
	/// serialized settings.
	/// </summary>
	private void OnEnable()
	{
		this.Init();
		if (this.startOnEnable == true)
		{
			this.Run(this.sprites, null, this.FPS, this.reverse, this.loop);
		}
	}



	public void Run( List<Sprite> sprites, System.Action onAnimationEnd, int FPS, bool reverse, bool loop)
	{
		this.onAnimationEnd = onAnimationEnd;
		this.sprites = sprites;
		this.FPS = FPS;
		this.loop = loop;
		this.reverse = reverse;
		this.Init();
		this.running = true;
	}



	public void Run( List<Sprite> sprites)
	{
		this.Run(sprites, null, this.FPS, this.reverse, this.loop);
	}



	/// <summary>
	/// Shows a single sprite at once through Init, but does not set running, so playback never
	/// fires onAnimationEnd.
	/// </summary>
	public void Run( Sprite sprite, System.Action onAnimationEnd = null)
	{
		this.onAnimationEnd = onAnimationEnd;
		this.sprites = new List<Sprite>();
		this.sprites.Add(sprite);
		FPS = 0;
		this.loop = false;
		this.Init();
	}



	public void EndFasterAnimation()
	{
		this.endFasterAnimation = true;
	}



	/// <summary>
	/// Clears reverse, jumps to frame 0 and stops playback.
	/// </summary>
	public void Restart()
	{
		this.reverse = false;
		this.Init();
	}



	private void Init()
	{
		this.endFasterAnimation = false;
		// Reverse playback starts from the last frame.
		this.index = this.reverse == true ? this.sprites.Count - 1 : 0;
		this.timer = 0;
		this.RefreshSpriteIfAvailable();

		this.running = false;
	}



	private void Update() 
	{
		if (this.running == true)
		{
			this.timer += Time.deltaTime;
			// The loop catches up after slow frames. At 10 FPS with 0.25 s elapsed, two frames
			// advance and 0.05 s is carried over.
			while (this.timer >= this.OneFrameTime)
			{
				this.timer -= this.OneFrameTime;

				// The frame at the current index is shown before the index moves.
				this.RefreshSpriteIfAvailable();
				
				this.index += this.reverse == true ? -1 : 1;
				
				this.ControlAnimationEnd();

				if (this.running == false)
				{
					// After stopping, the last frame for the current direction is shown, even
					// after an early finish.
					this.index = this.GetLastIndex();
					this.RefreshSpriteIfAvailable();
					break;
				}
			}
		}
	}



	private void ControlAnimationEnd()
	{
		if (this.loop == true)
		{
			// Forward looping wraps at Count to 0; reverse wraps at -1 to the last frame.
			this.index = (this.index + this.sprites.Count) % this.sprites.Count;
		}
		else
		{
			if (this.IsAnimationEnd() == true)
			{
				this.running = false;
				this.SendEndEvent();
			}
		}
	}



	private bool IsAnimationEnd()
	{
		// Example with 9 frames and an early finish: the limit is 3, so playback stops when the
		// index reaches 3 and then pins frame 8.
		int limit = this.endFasterAnimation == true ? this.sprites.Count / 3 : this.sprites.Count;
		// Ends on the index past the last frame in the playing direction, or at once when an early
		// finish comes after a third of the frames has passed.
		return this.reverse == true ? this.index == -1 : this.index >= limit;
	}



	private int GetLastIndex()
	{
		return this.reverse == true ? 0 : this.sprites.Count - 1;
	}



	private void SendEndEvent()
	{
		if (this.onAnimationEnd != null) this.onAnimationEnd();
	}



	/// <summary>
	/// An empty or null list shows nothing, which also covers a reverse start index of -1.
	/// </summary>
	private void RefreshSpriteIfAvailable()
	{
		if (this.sprites != null && this.sprites.Count > 0) this.RefreshSprite(this.sprites[this.index]);
	}



	protected abstract void RefreshSprite( Sprite sprite);
}
