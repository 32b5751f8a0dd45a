/// <summary>
/// The player side of an undo: step back to a field, restoring the previous direction.
/// </summary>
public interface Undoable
{
    void Undo(VisualField to, SwipeDirection moveDirection, SwipeDirection previousDirection);
    bool IsUndoAvailable();
}
