/// <summary>
/// AnalogPageScrollWorld for Level items, adding no members of its own.
/// </summary>
public class LevelsGalleryScroll : AnalogPageScrollWorld<Level>
{
}
