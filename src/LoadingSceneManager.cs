/*
 * Stores the loading director and runs the loading screen's fade-out: the splash and text
 * animations start together, and the caller's callback is attached to the end of the splash
 * animation.
 */
using UnityEngine;

public class LoadingSceneManager : MonoBehaviour {
    [SerializeField] private BaseAnimation fadeoutSplashAnimation;
    [SerializeField] private BaseAnimation fadeoutTextAnimation;

    private ILoadingSceneDirector director;

    public void Init(ILoadingSceneDirector director) {
        this.director = director;
    }

    public void FadeOut(System.Action onLoadingSceneFadeOut) {
        fadeoutSplashAnimation.OnAnimationEnd += onLoadingSceneFadeOut;
        fadeoutSplashAnimation.StartAnimation();
        
        fadeoutTextAnimation.StartAnimation();
    }
}
