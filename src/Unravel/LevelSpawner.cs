/*
 * Turns a Level into scene objects. It takes a VisualLevel and one VisualField per grid cell from
 * pools, links neighbouring fields, places them on an XZ grid and shifts the level so its durable
 * fields sit around its origin. Init must supply the layers controller and player before anything
 * is spawned. Fields are built either at spawn time or later through SpawnFieldInLevel, which runs
 * the same three steps on the level's existing visual.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Unravel
{
    public class LevelSpawner : MonoBehaviour
    {
        [SerializeField]
        private VisualLevelPool visualLevelsPool;
        [SerializeField]
        private VisualFieldPool fieldsPool;
        /// <summary>
        /// Gap between neighbouring fields; together with fieldSize it sets the step between cell
        /// centres.
        /// </summary>
        [SerializeField]
        private float spacing = 0.2f;
        [SerializeField]
        private float fieldSize = 1f;

        private MapLayersController mapLayersController;
        private PlayerAvailableMovesProvider player;
        
        public void Init(MapLayersController mapLayersController, PlayerAvailableMovesProvider player)
        {
            this.mapLayersController = mapLayersController;
            this.player = player;
        }

        /// <summary>
        /// When donNeedAwaitStart is false, only the empty visual is positioned, linked to the
        /// level and activated; its fields are left for SpawnFieldInLevel.
        /// </summary>
        public void SpawnLevelAt(Level level, Vector3 position, bool donNeedAwaitStart)
        {
            VisualLevel visualLevel = visualLevelsPool.GetObject();
            visualLevel.SetPosition(position);

            level.SetVisualLevel(visualLevel);
            visualLevel.Init(level, player);

            if (donNeedAwaitStart)
            {
                CreateVisualFields(level, visualLevel);
                SetVisualFieldsPositions(visualLevel);
                CenteredLevel(visualLevel);
            }
            visualLevel.gameObject.SetActive(true);
        }

        public void SpawnFieldInLevel(Level level, Vector3 position)
        {
            CreateVisualFields(level, level.Visual);
            SetVisualFieldsPositions(level.Visual);
            CenteredLevel(level.Visual);
        }

        /// <summary>
        /// Computes the XZ bounding box of fields whose Durable is above 0 and offsets the level by
        /// minus its centre. If no field qualifies, float.MaxValue plus float.MinValue gives 0, so
        /// the offset stays zero.
        /// </summary>
        private void CenteredLevel(VisualLevel visualLevel)
        {
            var minUp = new Vector3(float.MaxValue, 0, float.MaxValue);
            var maxDown = new Vector3(float.MinValue, 0, float.MinValue);

            foreach (var row in visualLevel.Fields)
            {
                foreach (var field in row)
                {
                    if (field.Durable > 0)
                    {
                        Vector3 pos = field.transform.localPosition;

                        minUp.x = Mathf.Min(pos.x, minUp.x);
                        minUp.z = Mathf.Min(pos.z, minUp.z);

                        maxDown.x = Mathf.Max(pos.x, maxDown.x);
                        maxDown.z = Mathf.Max(pos.z, maxDown.z);
                    }
                }
            }

            Vector3 p = new Vector3((minUp.x + maxDown.x) / 2, 0, (minUp.z + maxDown.z) / 2);
            visualLevel.SetCenterOffset(-p);
        }
        private void SetVisualFieldsPositions(VisualLevel visualLevel)
        {
            // Centres cell indices on zero: with 4 columns the offset is 2 and 0.5 is added, so x
            // indices 0..3 become -1.5..1.5; with 3 columns they become -1..1.
            Vector2 offset = new Vector2(Mathf.Floor(visualLevel.Fields[0].Count / 2f), Mathf.Floor(visualLevel.Fields.Count / 2f));
            Vector2 evenSizeAdd = new Vector2(visualLevel.Fields[0].Count % 2 == 0 ? 0.5f : 0, visualLevel.Fields.Count % 2 == 0 ? 0.5f : 0);

            foreach (var row in visualLevel.Fields)
            {
                foreach (VisualField field in row)
                {
                    Vector3 pos = Vector3.zero;

                    float x = field.Field.ID.x - offset.x + evenSizeAdd.x;
                    float z = field.Field.ID.y - offset.y + evenSizeAdd.y;

                    pos.x = x * (fieldSize + spacing);
                    // Z is negated so that row 0 sits at the highest z and later rows move toward
                    // negative z.
                    pos.z = -z * (fieldSize + spacing);

                    field.transform.localPosition = pos;
                }
            }
        }

        private void CreateVisualFields(Level level, VisualLevel visualLevel)
        {
            List<List<Field>> data = level.Fields;

            // Reset comes before any field is initialised, since each VisualField.Init receives
            // this controller.
            mapLayersController.Reset();

            int rows = data.Count;
            int cols = data[0].Count;


            // Seeded from the layout, so the same level gives every field the same number each
            // time: 5 columns, 4 rows and a start at (2,1) give 5 + 8 + 2 + 1 = 16.
            System.Random r = new System.Random(cols + 2 * rows + (int)LevelUtilities.GetStartField(data).ID.x + (int)LevelUtilities.GetStartField(data).ID.y);

            List<List<VisualField>> visualFields = new List<List<VisualField>>();

            VisualField startField = null;
            VisualField finishField = null;

            #region spawn
            for (int i = 0; i < rows; i++)
            {
                visualFields.Add(new List<VisualField>());
            }
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    var field = fieldsPool.GetObject();
                    visualFields[i].Add(field);
                    // Fields are created in row-major order, so each cell always takes the same
                    // position in the sequence above.
                    field.Init(r.Next(0, 9999), data[i][j], mapLayersController);

                    if (data[i][j].IsStartField)
                    {
                        startField = field;
                    }
                    if (data[i][j].IsFinishField)
                    {
                        finishField = field;
                    }
                }
            }
            // Start and finish stay null if no cell is flagged as one.
            visualLevel.SetFields(visualFields, startField, finishField);
            #endregion
            #region link
            // Row i is y, so Up is the previous row and Down the next, as in the generator, where
            // Up lowers y.
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (i > 0)
                    {
                        visualFields[i][j].Up = visualFields[i - 1][j];
                    }
                    if (i < rows - 1)
                    {
                        visualFields[i][j].Down = visualFields[i + 1][j];
                    }
                    if (j > 0)
                    {
                        visualFields[i][j].Left = visualFields[i][j - 1];
                    }
                    if (j < cols - 1)
                    {
                        visualFields[i][j].Right = visualFields[i][j + 1];
                    }
                }
            }
            #endregion
        }
    }
}
