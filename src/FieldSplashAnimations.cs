/*
 * Plays a splash sprite animation on a field, choosing one atlas at random from either the normal
 * or the directional list. RunSplash builds a new System.Random from the seed stored by Init on
 * every call, so one component picks the same atlas each time. With animation on, the frames play
 * at the configured FPS and the animator disables itself at the end. Without it, only the last
 * frame of the chosen atlas is shown.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class FieldSplashAnimations : MonoBehaviour
{
    public enum SplashType {
        Normal,
        Directional
    }

    [SerializeField] private bool turnOffAnimation;

	[SerializeField] private int FPS;
    [SerializeField] private List<AnimationAtlas> animationsNormal;
	[SerializeField] private List<AnimationAtlas> animationsDirectional;    
	[SerializeField] private SpriteStopMotionAnimation spriteAnimation;
    
    private int seed;

    public void Init(int seed) {
        spriteAnimation.enabled = false;
        this.seed = seed;        
	}

	public void RunSplash(SplashType type, bool useAnimation) {
        // Because the generator is reseeded here, a restarted field replays the same splash.
        var random = new System.Random(seed);

        if (useAnimation) {
            spriteAnimation.enabled = true;
            switch (type) {
                case SplashType.Normal: {
                        spriteAnimation.Run(animationsNormal.RandomElement(random).sprites, OnAnimationEnd, FPS, false, false);
                        break;
                    }
                case SplashType.Directional: {
                        spriteAnimation.Run(animationsDirectional.RandomElement(random).sprites, OnAnimationEnd, FPS, false, false);
                        break;
                    }
            }
        }else {
            switch (type) {
                case SplashType.Normal: {
                        spriteAnimation.Run(animationsNormal.RandomElement(random).sprites.Last(), null);
                        break;
                    }
                case SplashType.Directional: {
                        spriteAnimation.Run(animationsDirectional.RandomElement(random).sprites.Last(), null);
                        break;
                    }
            }
   
        }

    }

    /// <summary>
    /// Passed to Run as the end callback, so the animator switches off once playback finishes.
    /// </summary>
    private void OnAnimationEnd() {
        spriteAnimation.enabled = false;
    }

    public void Restart() {
        spriteAnimation.Restart();
    }

}
