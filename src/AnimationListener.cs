public interface AnimationListener
{
    void OnAnimationStart();
    void OnAnimationEnd();
}
