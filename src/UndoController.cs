using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the successful moves of the current level and steps the player back through them.
/// </summary>
public class UndoController
{
    public static Action OnUndoUsed = () => { };

    private readonly Undoable undoable;
    private readonly List<PlayerMove> moves = new List<PlayerMove>();

    public UndoController(Undoable undoable)
    {
        this.undoable = undoable;
    }

    public bool IsUndoAvailable
    {
        get { return moves.Count > 0 && undoable.IsUndoAvailable(); }
    }

    public void Add(PlayerMove move)
    {
        moves.Add(move);
    }

    /// <summary>
    /// Takes back the last move: the field left by it is entered again and the player goes back
    /// along the move's direction, with the direction it had before that move.
    /// </summary>
    public void Undo()
    {
        if (!IsUndoAvailable)
        {
            return;
        }

        PlayerMove move = GetLastMove();
        moves.RemoveAt(moves.Count - 1);

        move.To.OnUndoExit();
        move.From.OnUndoEnter();
        undoable.Undo(move.From, move.MoveDirection, move.PreviousDirection);

        if (OnUndoUsed != null)
        {
            OnUndoUsed();
        }
    }

    public void Restart()
    {
        moves.Clear();
    }

    public PlayerMove GetLastMove()
    {
        return moves.Count > 0 ? moves[moves.Count - 1] : null;
    }

    /// <summary>
    /// A copy, so undoing while a caller walks it does not change the caller's list.
    /// </summary>
    public List<PlayerMove> GetMoves()
    {
        return new List<PlayerMove>(moves);
    }

    /// <summary>
    /// Field IDs from the start field to the current one, the form a stored solution takes
    /// (LevelUtilities.GetSolutionOrder); empty before the first move.
    /// </summary>
    public List<Vector2> GetPath()
    {
        List<Vector2> path = new List<Vector2>();
        if (moves.Count == 0)
        {
            return path;
        }

        path.Add(moves[0].From.Field.ID);
        foreach (PlayerMove move in moves)
        {
            path.Add(move.To.Field.ID);
        }
        return path;
    }
}
