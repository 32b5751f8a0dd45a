/*
 * Converts a Level to a compact string and back: grid width and height, then the path coordinates
 * in order from the start field. For example, a level 3 wide and 2 high whose path runs from (0,0)
 * to (1,0) becomes "3-2;0-0,1-0,". Deserialize rebuilds an empty grid of that size and relinks the
 * listed fields.
 */
using System.Text;
using UnityEngine;
using System.Collections.Generic;

namespace Unravel
{
    public class LevelSerialization
    {
        private const string LENGHT_WIDTH_FORMAT = "{0}-{1};";
        private const string ONE_FIELD_FORMAT = "{0}-{1},";


        public string Serialize(Level level)
        {
            var builder = new StringBuilder();

            // Width is the column count of the first row; height is the number of rows.
            builder = builder.AppendFormat(LENGHT_WIDTH_FORMAT, level.Fields[0].Count, level.Fields.Count);

            var currentField = level.StartField;
            do
            {
                builder = builder.AppendFormat(ONE_FIELD_FORMAT, currentField.ID.x, currentField.ID.y);

                currentField = currentField.Next;

            } while (currentField != null);

            return builder.ToString();
        }

        public Level Deserialize(string serializationData)
        {
            List<List<Field>> fields = new List<List<Field>>();
            // Without this, the trailing comma would leave an empty last entry that int.Parse
            // rejects.
            serializationData = serializationData.TrimEnd(',');
            string[] level = serializationData.Split(';');

            string[] size = level[0].Split('-');
            var levelSize = new Vector2(int.Parse(size[0]), int.Parse(size[1]));

            string[] fieldsData = level[1].Split(',');
            List<Vector2> solution = new List<Vector2>();
            foreach (string fieldData in fieldsData)
            {
                string[] indexes = fieldData.Split('-');
                solution.Add(new Vector2(int.Parse(indexes[0]), int.Parse(indexes[1])));
            }

            fields = LevelUtilities.CreateEmptyLevel(levelSize);

            Field lastLocked = null;
            // Locking runs from the last coordinate back, so each field can point at the next
            // field, which is already locked; indices run from 1 at the first listed field up to
            // the count at the last.
            for (int i = solution.Count - 1; i >= 0; i--)
            {
                var f = fields[(int)solution[i].y][(int)solution[i].x];
                f.Lock(lastLocked, i + 1);
                lastLocked = f;
            }


            return new Level(fields);
        }
    }
}
