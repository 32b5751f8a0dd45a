/// <summary>
/// Callbacks for the start and the end of a scroll drag.
/// </summary>
public interface ScrollEventsListener
{
    void OnBeginDrag();
    void OnEndDrag();
}
