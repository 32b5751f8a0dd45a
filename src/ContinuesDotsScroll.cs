public class ContinuesDotsScroll : AnalogPageScrollWorld<ScrollDot>
{
}
