/*
 * Returns the VisualField list an implementer offers as available moves.
 */
using System.Collections.Generic;

public interface PlayerAvailableMovesProvider
{
    List<VisualField> GetAvailableMoves();
}
