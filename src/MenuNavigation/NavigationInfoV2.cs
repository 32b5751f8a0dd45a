/*
 * Same as NavigationInfo but carries a NavigationDirectionV2, which Slider's V2 overloads read.
 */
namespace MenuNavigation
{
    public class NavigationInfoV2
    {
        public NavigationDirectionV2 Direction;
    }
}
