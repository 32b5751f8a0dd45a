/*
 * Static helpers over a level grid stored row by row as fields[y][x], whose path is a chain of
 * Next links from the start field to the end field. They find fields, build empty grids, turn the
 * path into moves or swipe directions, count crossings, compose level IDs and check a submitted
 * solution against the stored path.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using System.Text;

namespace Unravel
{
    public static class LevelUtilities
    {
        public class BadSolutionException : Exception
        {
            public BadSolutionException() { }
        }
        /// <summary>
        /// Finds the first row that holds a start field, then the start field within it; the grid
        /// is expected to contain one, because a null row makes the second lookup throw.
        /// </summary>
        public static Field GetStartField(List<List<Field>> fields)
        {
            return fields.FirstOrDefault(
                row => row.FirstOrDefault(field => field.IsStartField == true) != null).FirstOrDefault(field => field.IsStartField == true);
        }
        public static Field GetEndField(List<List<Field>> fields)
        {
            return fields.FirstOrDefault(
                row => row.FirstOrDefault(field => field.IsFinishField == true) != null).FirstOrDefault(field => field.IsFinishField == true);
        }

        /// <summary>
        /// Coordinates are truncated to int and used as [y][x].
        /// </summary>
        public static Field GetField(List<List<Field>> fields, float x, float y)
        {
            return fields[(int)y][(int)x];
        }
        public static Field GetField(List<List<Field>> fields, Vector2 id)
        {
            return fields[(int)id.y][(int)id.x];
        }

        /// <summary>
        /// Joins the three numbers as decimal text: pack 0, bundle 2 and index 5 give "10" + "12" +
        /// "5", which is 10125. Adding 10 keeps the first two parts at two digits for values 0 to
        /// 89; int.Parse throws if the joined text exceeds the int range.
        /// </summary>
        public static int GetLevelID(int bundlePackID, int bundle, int indexInBundle)
        {
            var builder = new StringBuilder();
            builder = builder.Append(bundlePackID + 10).Append(bundle + 10).Append(indexInBundle);
            return int.Parse(builder.ToString());
        }

        /// <summary>
        /// Builds size.y rows of size.x fields, each initialised with its own (x, y) ID.
        /// </summary>
        public static List<List<Field>> CreateEmptyLevel(Vector2 size)
        {
            List<List<Field>> result = new List<List<Field>>();

            for (int y = 0; y < size.y; y++)
            {
                result.Add(new List<Field>());
                for (int x = 0; x < size.x; x++)
                {
                    var field = new Field();
                    field.Init(new Vector2(x, y));

                    result[y].Add(field);
                }
            }
            return result;
        }

        /// <summary>
        /// Counts the moves that cross at least one earlier move; the break stops at the first hit,
        /// so a move that crosses three earlier moves still adds 1. Fewer than three moves return
        /// 0.
        /// </summary>
        public static int GetCrossingCount(List<Move> moves)
        {
            if (moves.Count < 3)
            {
                return 0;
            }

            int result = 0;
            for (int i = 0; i < moves.Count; i++)
            {
                Move currentMove = moves[i];
                for (int j = 0; j < i; j++)
                {
                    if (currentMove.CrossingWith(moves[j]))
                    {
                        result++;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Adds one Move per consecutive pair from start to end, so a path of N fields yields N - 1
        /// moves; the loop relies on EndField being reachable through Next.
        /// </summary>
        public static List<Move> GetMoves(Level level)
        {
            List<Move> result = new List<Move>();

            for (Field current = level.StartField; current != level.EndField; current = current.Next)
            {
                result.Add(new Move(current, current.Next));
            }

            return result;
        }

        public static List<PlayerMove> GetSolutionMoves(List<VisualField> solutionOrder)
        {
            List<PlayerMove> result = new List<PlayerMove>();

            for (int i = 0; i < solutionOrder.Count() - 1; i++)
            {
                VisualField currentField = solutionOrder[i];
                VisualField nextField = solutionOrder[i + 1];

                SwipeDirection moveDirection = GetSwipeDirection(currentField.Field.ID, nextField.Field.ID);
                // Each move carries the previous move's direction, with None for the first;
                // result[i - 1] exists because every iteration adds one move.
                SwipeDirection lastDiriecion = i == 0 ? SwipeDirection.None : result[i - 1].MoveDirection;

                result.Add(new PlayerMove(currentField, nextField, moveDirection, lastDiriecion));
            }
            return result;
        }

        /// <summary>
        /// Follows Next on visual fields from StartField until EndField, including both.
        /// </summary>
        public static List<VisualField> GetSolutionOrder(VisualLevel level)
        {
            List<VisualField> result = new List<VisualField>();
            result.Add(level.StartField);

            while (result[result.Count - 1] != level.EndField)
            {
                result.Add(result[result.Count - 1].Next);
            }

            return result;
        }

        public static List<VisualField> GetSolutionOrder(List<List<Field>> fields, List<Vector2> solution)
        {
            List<VisualField> result = new List<VisualField>();

            Field start = GetStartField(fields);
            Field end = GetEndField(fields);
            int pathLenght = GetPathLenght(fields);

            // Short-circuit order matters here: the null check runs before solution is indexed.
            // Endpoints and length must match the stored path before any field is looked up.
            if (solution == null || start.ID != solution[0] || end.ID != solution[solution.Count - 1] || pathLenght != solution.Count)
            {
                throw new BadSolutionException();
            }
            for (int i = 0; i < solution.Count; i++)
            {
                result.Add(GetField(fields, solution[i]).Visual);
            }
            // Also rejects the solution if any listed field is not on the path.
            if (!IsSolutionRight(result))
            {
                throw new BadSolutionException();
            }

            return result;
        }

        /// <summary>
        /// ANDs IsOnPath over every field without stopping early; an empty list gives true.
        /// </summary>
        private static bool IsSolutionRight(List<VisualField> solution)
        {
            bool pathValue = true;

            bool result = true;
            foreach (VisualField field in solution)
            {
                result &= field.Field.IsOnPath == pathValue;
            }

            return result;
        }

        /// <summary>
        /// Counts fields from start to end inclusive, so a path whose start equals its end has
        /// length 1.
        /// </summary>
        public static int GetPathLenght(List<List<Field>> fields)
        {
            Field start = GetStartField(fields);
            Field end = GetEndField(fields);

            int result = 1;
            for (Field current = start; current != end; current = current.Next)
            {
                result++;
            }

            return result;
        }

        /// <summary>
        /// y grows downward, so a smaller target y means Up. Positions that differ on both axes, or
        /// are equal, throw.
        /// </summary>
        public static SwipeDirection GetSwipeDirection(Vector2 from, Vector2 to)
        {
            if (from.y == to.y && from.x < to.x)
            {
                return SwipeDirection.Right;
            }
            if (from.y == to.y && from.x > to.x)
            {
                return SwipeDirection.Left;
            }
            if (from.x == to.x && from.y > to.y)
            {
                return SwipeDirection.Up;
            }
            if (from.x == to.x && from.y < to.y)
            {
                return SwipeDirection.Down;
            }
            throw new Exception("Something went wrong here!");
        }
    }

}
