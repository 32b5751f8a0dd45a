/*
 * Holds the logical state of one grid cell: its coordinate, its step on the solution path, the
 * next cell along that path, and a visited flag. Init resets a cell to empty, Lock puts it on the
 * path with a step number and a successor, and SetAsVisited and Restart move it between visited
 * and path.
 */
using UnityEngine;

[System.Serializable]
public class Field 
{
    private Vector2 id;
    private State state;
    private Field next;
    private int pathIndex;
    private int durable;
    private VisualField visual;

    public bool IsOnPath {
        get {
            // A path index of zero means the cell is not on the path; Lock sets the step, and step
            // 1 marks the start.
            return PathIndex != 0;
        }
    }

    public bool IsStartField {
        get {
            return PathIndex == 1;
        }
    }

    public bool IsFinishField {
        get {
            // The last path cell has a nonzero index but no successor.
            return PathIndex != 0 && Next == null;
        }
    }

    public int PathIndex {
        get {
            return pathIndex;
        }
    }

    public Vector2 ID {
        get {
            return id;
        }
    }

    public Field Next {
        get {
            return next;
        }
    }

    public VisualField Visual {
        get {
            return visual;
        }
    }

    public State State {
        get {
            return state;
        }
    }

    public int Durable {
        get {
            return durable;
        }
    }

    public void Init(Vector2 id) {
        pathIndex = 0;
        durable = 0;
        this.id = id;
        this.state = global::State.Empty;
    }

    public void Lock(Field next, int step) {
        pathIndex = step;
        durable = 1;
        state = global::State.Path;
        this.next = next;
    }

    public void SetAsVisited() {
        state = global::State.Visited;
    }

    /// <summary>
    /// Only a visited cell changes; empty and path cells keep their state.
    /// </summary>
    public void Restart() {
        switch (state) {
            case global::State.Visited: {
                    state = global::State.Path;
                    break;
                }
        }
    }

    public void SetVisualField(VisualField visual) {
        this.visual = visual;
    }
}
