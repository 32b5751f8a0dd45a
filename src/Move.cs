/*
 * Treats a move between two fields as a straight segment between their IDs as 2D points, and tests
 * whether two segments cross. CrossingWith rejects moves that share an endpoint and reports a
 * crossing when an endpoint lies on the other segment. Otherwise it applies the orientation test
 * with MatrixDet's signed area.
 */
using UnityEngine;

public class Move {

    private Field from;
    private Field to;

    public Move(Field from, Field to) {
        this.from = from;
        this.to = to;
    }

    public int Distance {
        get {
            // The cast truncates, so a diagonal of length 1.41 gives 1.
            return (int)(Vector2.Distance(from.ID, to.ID));
        }
    }

    public bool CrossingWith(Move otherMove) {
        // Moves meeting at a shared endpoint never count as crossing, even when they overlap along
        // a line.
        if (HaveCommonPointWith(otherMove)) {
            return false;
        }

        // An endpoint lying on the other segment, collinear with it and within its bounds, counts
        // as a crossing.
        if (Overlap(from.ID, to.ID, otherMove.from.ID) == 1 ||
            Overlap(from.ID, to.ID, otherMove.to.ID) == 1 ||
            Overlap(otherMove.from.ID, otherMove.to.ID, from.ID) == 1 ||
            Overlap(otherMove.from.ID, otherMove.to.ID, to.ID) == 1) {
            return true;
        }

        // A proper crossing puts the endpoints of each move on opposite sides of the other move,
        // so the signed areas have opposite signs.
        if (MatrixDet(from.ID, to.ID, otherMove.from.ID) * MatrixDet(from.ID, to.ID, otherMove.to.ID) >= 0) {
            return false;
        }
        if (MatrixDet(otherMove.from.ID, otherMove.to.ID, from.ID) * MatrixDet(otherMove.from.ID, otherMove.to.ID, to.ID) >= 0) {
            return false;
        }

        return true;
    }

    public string Log () {
        return "from :" + from.ID + "  to :" + to.ID;
    }

    private bool HaveCommonPointWith(Move otherMove) {
        if (from.ID == otherMove.to.ID || to.ID == otherMove.from.ID || from.ID == otherMove.from.ID || to.ID == otherMove.to.ID) {
            return true;
        }
        return false;
    }

    private int Overlap(Vector2 point1, Vector2 point2, Vector2 point3) {
        // Returns 1 only when point3 is collinear with point1 and point2 and lies within their
        // bounding box, which for collinear points means on the segment.
        int d = MatrixDet(point1, point2, point3);
        if (d != 0) {
            return 0;
        }
        if ((Mathf.Min(point1.x, point2.x) <= point3.x) && point3.x <= ((Mathf.Max(point1.x, point2.x))) &&
            (Mathf.Min(point1.y, point2.y) <= point3.y) && (point3.y <= (Mathf.Max(point1.y, point2.y)))) {
            return 1;
        }
        return 0;
    }

    private int MatrixDet(Vector2 point1, Vector2 point2, Vector2 point3) {
        // Twice the signed area of the triangle, whose sign tells the side of point1 to point2 on
        // which point3 lies. Example: (0,0), (1,0), (0,1) gives 1.
        return (int)(point1.x * point2.y + point2.x * point3.y + point3.x * point1.y - point3.x
            * point2.y - point1.x * point3.y - point2.x * point1.y);
    }
}
