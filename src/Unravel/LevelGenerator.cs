/*
 * Builds a random puzzle path on a rectangular grid and wraps the grid in a Level. Generation
 * seeds one System.Random, picks a random field to end the path, then walks backwards pathLenght -
 * 1 times. Each step chooses a direction from the current field and jumps any distance along that
 * line to a field not yet on the path, so the cells it passes over stay free. Each locked field
 * gets a Next link to the field locked before it and an index one lower, ending at 1. A dead end
 * throws inside the walk, and CreatePath catches it, resets the grid and retries with the same
 * Random, so one seed and one set of settings give the same level.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;


namespace Unravel
{
    public class LevelGenerator : MonoBehaviour
    {
        /// <summary>
        /// Left and Right change x; Up lowers y and Down raises it, matching the neighbour checks
        /// in GetAvailableDirections.
        /// </summary>
        private enum Direction
        {
            Left,
            Right,
            Up,
            Down
        }

        /// <summary>
        /// Grid width in x and height in y; both are cast to int wherever cells are counted or
        /// picked.
        /// </summary>
        [SerializeField]
        private Vector2 size;
        [SerializeField]
        private int pathLenght;
        /// <summary>
        /// Chance, compared against NextDouble, of continuing straight along the line the path
        /// already follows.
        /// </summary>
        [SerializeField]
        private float forwardChance;
        /// <summary>
        /// Selects near or far landing fields along the chosen line: values up to 0.5 keep fields
        /// close to the current one, values above 0.5 keep distant ones (see the filter in
        /// GetFieldInDirectionNextTo).
        /// </summary>
        [SerializeField]
        private float distanceToNextField;
        [SerializeField]
        private int seed;
        [SerializeField]
        private int maxAttempts = 5;

        [SerializeField]
        private bool displayDebugLogs;


        /// <summary>
        /// Grid from LevelUtilities.CreateEmptyLevel, indexed [y][x]; it is replaced wholesale on
        /// each retry, so helpers read this field rather than keeping their own copy.
        /// </summary>
        private List<List<Field>> fields;
        /// <summary>
        /// Index handed to the next LockField call; it starts at pathLenght and is decremented
        /// before each backward step.
        /// </summary>
        private int currentFieldIndex;
        private int currentAttempt;
        /// <summary>
        /// One generator per Generate call, shared across retries, so a retry draws further numbers
        /// instead of repeating the failed attempt.
        /// </summary>
        private System.Random random;


        public Level GenerateNext(int seed)
        {
            this.seed = seed;

            return Generate();
        }

        public Level GenerateNext()
        {
            // Range with int bounds excludes the upper one, so seeds fall in 0..999998.
            seed = UnityEngine.Random.Range(0, 999999);

            return Generate();
        }


        /// <summary>
        /// Only the four shape settings come from the text; seed and maxAttempts keep their current
        /// values.
        /// </summary>
        public void SetGeneratorSettings(string text)
        {
            var settings = new GeneratorSettings(text);

            size = settings.Size;
            pathLenght = settings.PathLenght;
            forwardChance = settings.ForwardChance;
            distanceToNextField = settings.DistanceToNextField;
        }
        public string GetGeneratorSettings()
        {
            // Packs the current shape settings into the text form that SetGeneratorSettings reads.
            return (new GeneratorSettings(size, pathLenght, forwardChance, distanceToNextField)).ComplexSeed;
        }

        public void SetNewSize(Vector2 newSize)
        {
            size = newSize;
        }
        public Vector2 GetSize()
        {
            return size;
        }
        public void SetNewPathLenght(int lenght)
        {
            pathLenght = lenght;
        }
        public int GetPathLenght()
        {
            return pathLenght;
        }
        public float GetForwardChance()
        {
            return forwardChance;
        }
        public void SetForwardChance(float value)
        {
            forwardChance = value;
        }
        public float GetDistanceToNextField()
        {
            return distanceToNextField;
        }
        public void SetDistanceToNextField(float value)
        {
            distanceToNextField = value;
        }


        private Level Generate()
        {
            // Reseeding here makes the result depend only on seed and the settings.
            random = new System.Random(seed);
            currentAttempt = 0;

            // The path must leave at least one cell free: on a 4x4 grid a pathLenght of 16 or more
            // returns null without generating anything.
            if (pathLenght >= (int)size.x * (int)size.y)
            {
                return null;
            }

            fields = LevelUtilities.CreateEmptyLevel(size);

            CreatePath();

            var generated = new Level(fields);

            return generated;
        }

        private void CreatePath()
        {
            #region generate

            // Each retry starts from an empty grid; after maxAttempts the grid is left empty, so
            // building the Level from it throws.
            currentAttempt++;
            if (currentAttempt > maxAttempts)
            {
                return;
            }

            // The first field locked receives the highest index, pathLenght; the loop below counts
            // down to 1.
            currentFieldIndex = pathLenght;

            // The upper bound of Random.Next is exclusive, so both coordinates land inside the
            // grid.
            Vector2 randomFieldId = new Vector2(random.Next(0, (int)size.x), random.Next(0, (int)size.y));

            Field current = LevelUtilities.GetField(fields, randomFieldId);
            // A null successor marks this as the path's last field, and the direction helpers
            // treat a null Next as the first step of the walk.
            LockField(current, null);


            try
            {
                for (int i = 0; i < pathLenght - 1; i++)
                {
                    // Decrementing before locking gives the field found in this iteration the next
                    // lower index.
                    currentFieldIndex--;

                    Field field = GetPreviousField(current);
                    LockField(field, current);

                    current = field;
                }
            }
            catch (Exception)
            {
                // Any exception from the walk, such as "Path is blocked" from
                // ChooseFieldDirection, lands here; replacing the grid before recursing throws
                // away the half-built path.
                fields = LevelUtilities.CreateEmptyLevel(size);
                CreatePath();

                return;
            }
            #endregion
            #region logs
            if (displayDebugLogs)
            {
                LevelGeneratorLogger.DisplayFields(fields);
            }
            #endregion
        }

        /// <summary>
        /// Picks the field that will come before the given one on the path: first a direction, then
        /// a landing field along it.
        /// </summary>
        private Field GetPreviousField(Field field)
        {
            Field result = null;

            var availableDirections = GetAvailableDirections(field);
            Direction direction = ChooseFieldDirection(field, availableDirections);
            result = GetFieldInDirectionNextTo(field, direction);

            return result;
        }
        /// <summary>
        /// Collects the free fields in a straight line from the given field in the chosen
        /// direction, stopping at the grid edge or the first path field, then filters them by
        /// distance and picks one at random. The chosen direction always has a free neighbour, so
        /// the list starts with at least one field.
        /// </summary>
        private Field GetFieldInDirectionNextTo(Field field, Direction choosedDirection)
        {
            #region get
            // Ordered nearest first, since every loop walks outward from the field.
            List<Field> allPossibleFields = new List<Field>();
            switch (choosedDirection)
            {
                case Direction.Left:
                    for (int x = (int)field.ID.x - 1; x >= 0; x--)
                    {
                        var newField = LevelUtilities.GetField(fields, x, field.ID.y);
                        if (newField.State != State.Path)
                        {
                            allPossibleFields.Add(newField);
                        }
                        else
                        {
                            break;
                        }
                    }
                    break;
                case Direction.Right:
                    for (int x = (int)field.ID.x + 1; x < size.x; x++)
                    {
                        var newField = LevelUtilities.GetField(fields, x, field.ID.y);
                        if (newField.State != State.Path)
                        {
                            allPossibleFields.Add(newField);
                        }
                        else
                        {
                            break;
                        }
                    }
                    break;
                case Direction.Up:
                    for (int y = (int)field.ID.y - 1; y >= 0; y--)
                    {
                        var newField = LevelUtilities.GetField(fields, field.ID.x, y);
                        if (newField.State != State.Path)
                        {
                            allPossibleFields.Add(newField);
                        }
                        else
                        {
                            break;
                        }
                    }
                    break;
                case Direction.Down:
                    for (int y = (int)field.ID.y + 1; y < size.y; y++)
                    {
                        var newField = LevelUtilities.GetField(fields, field.ID.x, y);
                        if (newField.State != State.Path)
                        {
                            allPossibleFields.Add(newField);
                        }
                        else
                        {
                            break;
                        }
                    }
                    break;
                default:
                    break;
            }
            #endregion
            #region distancesFiltration
            List<Field> availableFieldsByDistance = new List<Field>();
            for (int i = 0; i < allPossibleFields.Count; i++)
            {
                // Maps position in the line to 0..0.5. With 5 candidates the values are 0, 0.125,
                // 0.25, 0.375 and 0.5; a setting of 0.3 keeps the first three, while 0.8 keeps
                // those at or beyond 0.3, the last two.
                float distanceInPercent = (float)i / (allPossibleFields.Count - 1) / 2f;
                // With a single candidate the division is 0/0, which gives NaN, so both
                // comparisons below are false and only this branch adds it.
                if (allPossibleFields.Count == 1)
                {
                    availableFieldsByDistance.Add(allPossibleFields[i]);
                }
                if (distanceToNextField <= 0.5f && distanceInPercent <= distanceToNextField)
                {
                    availableFieldsByDistance.Add(allPossibleFields[i]);
                }
                if (distanceToNextField > 0.5f && distanceInPercent >= distanceToNextField - 0.5f)
                {
                    availableFieldsByDistance.Add(allPossibleFields[i]);
                }
            }
            #endregion
            #region get result
            return availableFieldsByDistance[random.Next(0, availableFieldsByDistance.Count)];
            #endregion
        }

        /// <summary>
        /// Picks a direction from the free ones, going straight with probability availableChance
        /// and otherwise taking a random other direction. The list passed in is modified.
        /// </summary>
        private Direction ChooseFieldDirection(Field field, List<Direction> availableDirections)
        {
            // The first step has no line yet, so it tries Right, the fallback of
            // GetPathDirectionIn, with chance 0.5.
            float availableChance = field.Next == null ? 0.5f : forwardChance;

            // NextDouble is drawn on every call, whether or not the straight direction is free.
            bool goForward = random.NextDouble() < availableChance;

            Direction pathDirection = GetPathDirectionIn(field);

            if (goForward && availableDirections.Contains(pathDirection))
            {
                return pathDirection;
            }

            // When the roll fails, the path must turn, unless straight is the only option left; in
            // that case straight is still taken below.
            if (availableDirections.Contains(pathDirection) && availableDirections.Count > 1)
            {
                availableDirections.Remove(pathDirection);
            }

            // Empty only when all four neighbours are off the grid or already on the path;
            // CreatePath catches the throw.
            if (availableDirections.Count == 0)
            {
                throw new Exception("Path is blocked");
            }
            return availableDirections[random.Next(0, availableDirections.Count)];
        }
        /// <summary>
        /// Lists the directions whose neighbouring cell exists and is not on the path. For a field
        /// with a successor it also drops the direction back toward that successor: after a jump
        /// the cells in between are still free and would otherwise let the path run back over its
        /// own line.
        /// </summary>
        private List<Direction> GetAvailableDirections(Field field)
        {
            var pathDirection = GetPathDirectionIn(field);

            List<Direction> availableDirections = new List<Direction>();

            if (field.ID.x > 0)
            {
                var fieldLeft = LevelUtilities.GetField(fields, field.ID.x - 1, field.ID.y);
                if (fieldLeft.State != State.Path)
                {
                    availableDirections.Add(Direction.Left);
                }
            }
            if (field.ID.x < size.x - 1)
            {
                var fieldRight = LevelUtilities.GetField(fields, field.ID.x + 1, field.ID.y);
                if (fieldRight.State != State.Path)
                {
                    availableDirections.Add(Direction.Right);
                }
            }
            if (field.ID.y > 0)
            {
                var fieldUp = LevelUtilities.GetField(fields, field.ID.x, field.ID.y - 1);
                if (fieldUp.State != State.Path)
                {
                    availableDirections.Add(Direction.Up);
                }
            }
            if (field.ID.y < size.y - 1)
            {
                var fieldDown = LevelUtilities.GetField(fields, field.ID.x, field.ID.y + 1);
                if (fieldDown.State != State.Path)
                {
                    availableDirections.Add(Direction.Down);
                }
            }

            // The first field has no line to protect, so every free neighbour stays available.
            if (field.Next == null)
            {
                return availableDirections;
            }

            switch (pathDirection)
            {
                case Direction.Left:
                    availableDirections = RemoveOpposite(availableDirections, pathDirection, Direction.Right);
                    break;
                case Direction.Right:
                    availableDirections = RemoveOpposite(availableDirections, pathDirection, Direction.Left);
                    break;
                case Direction.Up:
                    availableDirections = RemoveOpposite(availableDirections, pathDirection, Direction.Down);
                    break;
                case Direction.Down:
                    availableDirections = RemoveOpposite(availableDirections, pathDirection, Direction.Up);
                    break;
                default:
                    break;
            }
            return availableDirections;
        }
        private List<Direction> RemoveOpposite(List<Direction> list, Direction direction, Direction opposite)
        {
            if (list.Contains(opposite))
            {
                list.Remove(opposite);
            }
            return list;
        }
        /// <summary>
        /// Returns the direction pointing away from Next, which is how the line extends when it is
        /// built backwards: if Next lies to the right, this is Left. With no Next it falls back to
        /// Right.
        /// </summary>
        private Direction GetPathDirectionIn(Field field)
        {
            if (field.Next == null)
            {
                return Direction.Right;
            }

            Vector2 distance = field.Next.ID - field.ID;
            if (distance.x > 0)
            {
                return Direction.Left;
            }
            if (distance.x < 0)
            {
                return Direction.Right;
            }
            if (distance.y > 0)
            {
                return Direction.Up;
            }
            // Reached when Next is above (smaller y) or has the same ID.
            return Direction.Down;
        }

        /// <summary>
        /// The lock uses currentFieldIndex, so callers must set that index first.
        /// </summary>
        private void LockField(Field toLock, Field lastLocked)
        {
            toLock.Lock(lastLocked, currentFieldIndex);
        }
    }

}
