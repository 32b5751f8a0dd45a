/*
 * Builds a grid of counts shaped like level.Fields that records how many path segments pass over
 * each cell. It follows the path from the start field through its Next links.
 */
using System.Collections.Generic;
using UnityEngine;

public class FieldsFrequencyTable
{
    private Level level;
    public List<List<int>> Values { get; private set; }

    public FieldsFrequencyTable(Level level) {
        this.level = level;
        CreateFrequencyTable();
        FillFrequencyTable();
    }

    private void CreateFrequencyTable() {
        Values = new List<List<int>>();

        foreach (var line in level.Fields) {
            var valueLine = new List<int>();

            for (int i = 0; i < line.Count; i++) {
                valueLine.Add(0);
            }

            Values.Add(valueLine);
        }
    }

    private void FillFrequencyTable() {
        Field field = level.StartField;
        do {
            Field to = field.Next;
            IncrementLine((int)field.ID.y, (int)field.ID.x, (int)to.ID.y, (int)to.ID.x);
            field = field.Next;
        } while (field.Next != null);
    }

    /// <summary>
    /// Steps one cell at a time toward the end, following the sign of each axis, and counts the
    /// start cell but not the end cell. Moving from row 0 column 0 to row 0 column 3 increments
    /// columns 0, 1 and 2.
    /// </summary>
    private void IncrementLine(int fromX, int fromY, int toX, int toY) {

        int sx = toX == fromX ? 0 : (int)Mathf.Sign(toX - fromX);
        int sy = toY == fromY ? 0 : (int)Mathf.Sign(toY - fromY);

        int x = 0;
        int y = 0;

        int xCoord = fromX;
        int yCoord = fromY;
        do {
            Values[xCoord][yCoord]++;
            x += sx;
            y += sy;
            xCoord = fromX + x;
            yCoord = fromY + y;
        } while (xCoord != toX || yCoord != toY);

    }
}
