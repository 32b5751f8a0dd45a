/*
 * Turns grids or ordered field lists into tab-separated text, one line per grid row, and writes it
 * with Debug.Log so generated levels can be inspected. Each method builds its whole string before
 * making a single log call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Unravel
{
    public class LevelGeneratorLogger
    {
        /// <summary>
        /// Prints the integers as given, row by row.
        /// </summary>
        public static void DisplayFields(List<List<int>> fields)
        {
            string result = string.Empty;
            foreach (var row in fields)
            {
                foreach (var field in row)
                {
                    result += field.ToString();
                    result += "\t";
                }
                result += Environment.NewLine;
            }
            Debug.Log(result);
        }

        public static void DisplayFields(List<List<Field>> fields)
        {
            string result = "Level :" + Environment.NewLine;
            foreach (var row in fields)
            {
                foreach (var field in row)
                {
                    // Free fields print 0 and path fields print their PathIndex.
                    result += field.State != State.Path ? "0" : field.PathIndex.ToString();
                    result += "\t";
                }
                result += Environment.NewLine;
            }
            Debug.Log(result);
        }

        public static void DisplayFieldsIDs(List<List<Field>> fields)
        {
            string result = string.Empty;
            foreach (var row in fields)
            {
                foreach (var field in row)
                {
                    // Each cell prints as its x and y joined by "x", for example "2x3".
                    result = result + field.ID.x + "x" + field.ID.y;
                    result += "\t";
                }
                result += Environment.NewLine;
            }
            Debug.Log(result);
        }

        /// <summary>
        /// Draws an ordered field list on a grid of the given size: each cell shows its 1-based
        /// position in the list, or 0 if no listed field has that ID. The list is searched once per
        /// cell, so the cost is cells times list length.
        /// </summary>
        public static void DisplayFields(Vector2 size, List<Field> fields)
        {
            string result = "Solution :" + Environment.NewLine;
            for (int y = 0; y < size.y; y++)
            {
                for (int x = 0; x < size.x; x++)
                {
                    Field field = fields.FirstOrDefault(f => f.ID.x == x && f.ID.y == y);
                    if(field != null)
                    {
                        result += fields.IndexOf(field) + 1;
                    } else
                    {
                        result += "0";
                    }
                    result += "\t";
                }
                result += Environment.NewLine;
            }
            Debug.Log(result);
        }
    }
}
