/*
 * Counts the solution paths of a level by depth-first search from the start field. From each field
 * it slides in each of four directions to the first unvisited Path field, never reversing the
 * previous direction. Reaching the finish counts as a solution only when the path covers enough
 * fields. Each branch copies the visited list, so sibling branches do not see each other's fields.
 * The count is a static field reset by the constructor, so a new counter resets it for every
 * instance, and a second GetSoluionsCount call on the same counter adds to the previous total.
 */
using Unravel;
using System.Collections.Generic;
using UnityEngine;

public class SolutionsCountCounter {
    private const bool DEBUG_LOGS = false;
    private Level level;
    private int pathLenght;
    static int solutionsCount;

    public SolutionsCountCounter(Level level) {
        this.level = level;
        // Required number of fields in a full solution; the finish check compares the visited
        // count against it.
        pathLenght = LevelUtilities.GetPathLenght(level.Fields);
        solutionsCount = 0;
    }

    public int GetSoluionsCount() {
        Field startField = level.StartField;
        // The first overload passes each direction as its own toSkip, so no direction is excluded
        // at the start as long as Opposite never returns the same direction.
        GoToNexts(startField, new List<Field>());
        return solutionsCount;
    }

    private bool GoToNexts(Field current, List<Field> visitedFields) {
        visitedFields.Add(current);

        bool t1 = TryMoveInDirection(current, visitedFields, SwipeDirection.Left, SwipeDirection.Left);
        bool t2 = TryMoveInDirection(current, visitedFields, SwipeDirection.Right, SwipeDirection.Right);
        bool t3 = TryMoveInDirection(current, visitedFields, SwipeDirection.Down, SwipeDirection.Down);
        bool t4 = TryMoveInDirection(current, visitedFields, SwipeDirection.Up, SwipeDirection.Up);

        return false;
    }

    private bool GoToNexts(Field current, List<Field> visitedFields, SwipeDirection toSkip) {
        visitedFields.Add(current);

        bool t1 = TryMoveInDirection(current, visitedFields, SwipeDirection.Left, toSkip);
        bool t2 = TryMoveInDirection(current, visitedFields, SwipeDirection.Right, toSkip);
        bool t3 = TryMoveInDirection(current, visitedFields, SwipeDirection.Down, toSkip);
        bool t4 = TryMoveInDirection(current, visitedFields, SwipeDirection.Up, toSkip);

        return false;
    }

    private bool TryMoveInDirection(Field current,
                                    List<Field> visitedFields,
                                    SwipeDirection direction,
                                    SwipeDirection toSkip) {

        // Stops the search from sliding straight back the way the last move came.
        if (direction.Opposite() == toSkip) {
            return false;
        }

        Field nextField = GetFieldInDirection(current, visitedFields, direction);
        if (nextField == null) {
            return false;
        }

        if (nextField.IsFinishField) {
            // Example: with pathLenght 5, the visited list must hold at least 4 fields, so adding
            // the finish makes 5.
            if (visitedFields.Count >= pathLenght - 1) {
                visitedFields.Add(nextField);
                solutionsCount++;
                return true;
            } else {
                return false;
            }
        }

        current = nextField;
        // A fresh copy for each branch keeps sibling directions independent; GoToNexts adds the
        // new current field to that copy.
        return GoToNexts(current, new List<Field>(visitedFields), direction);
    }

    private Field GetFieldInDirection(Field current, List<Field> visitedFields, SwipeDirection direction) {
        Vector2Int dirVector = new Vector2Int(0, 0);

        switch (direction) {
            case SwipeDirection.Left:
                dirVector = new Vector2Int(0, -1);
                break;
            case SwipeDirection.Right:
                dirVector = new Vector2Int(0, 1);
                break;
            case SwipeDirection.Up:
                dirVector = new Vector2Int(-1, 0);
                break;
            case SwipeDirection.Down:
                dirVector = new Vector2Int(1, 0);
                break;
        }

        return GetFieldInDirection(current, visitedFields, dirVector);
    }

    private Field GetFieldInDirection(Field current, List<Field> visitedFields, Vector2Int direction) {
        // Fields is indexed by ID.y first and then ID.x, so the components are swapped here.
        Vector2Int pos = new Vector2Int((int)current.ID.y, (int)current.ID.x);
        do {
            // The scan starts on the current field, which is already visited and is therefore
            // passed over; visited or non-Path fields on the way are also skipped, so a move
            // slides past them.
            Field next = level.Fields[pos.x][pos.y];
            if (!visitedFields.Contains(level.Fields[pos.x][pos.y]) && next.State == State.Path) {
                return next;
            }
            pos += direction;
        } while (pos.x >= 0 && pos.x < level.Fields.Count && pos.y >= 0 && pos.y < level.Fields[0].Count);

        return null;
    }
}
