/// <summary>
/// Single callback that receives a Level; implementers decide the reaction.
/// </summary>
public interface OnPictureClickEvent
{
    void OnPictureClickEvent(Level level);
}
