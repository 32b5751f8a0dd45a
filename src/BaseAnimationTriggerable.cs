/// <summary>
/// A component next to a BaseAnimation that is told when that animation starts.
/// </summary>
public interface BaseAnimationTriggerable
{
    void OnStartAnimTrigger();
}
