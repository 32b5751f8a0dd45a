/// <summary>
/// Callbacks at the start and end of a switch, with a flag telling whether the target is the
/// gallery.
/// </summary>
public interface GalleryGameplayTransitionListener
{
    void GalleryAndGameplayTransitionStart(bool toGallery);
    void GalleryAndGameplayTransitionEnd(bool toGallery);
}
