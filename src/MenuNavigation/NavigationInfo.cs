/*
 * Carries the direction of a single navigation request, which Slider's PerformNavigation reads.
 */
namespace MenuNavigation
{
    public class NavigationInfo
    {
        public NavigationDirection Direction;
    } 
}
