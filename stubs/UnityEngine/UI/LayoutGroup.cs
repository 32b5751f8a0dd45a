// Stand-in for the Unity engine (UnityEngine.UI: LayoutGroup, GridLayoutGroup): not Unity's code.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        /// <summary>
        /// minWidth and minHeight are always 0 in this stub, unlike Unity's LayoutGroup, which
        /// returns the minimum size its layout calculation computed.
        /// </summary>
        public virtual float minWidth
        {
            get { return 0f; }
        }

        public virtual float minHeight
        {
            get { return 0f; }
        }

        protected int ActiveChildCount()
        {
            int count = 0;
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeSelf)
                {
                    count++;
                }
            }
            return count;
        }
    }

    // A flexible grid: as many columns as fit the current width (at least one), rows for the active children.
    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField]
        private Vector2 m_CellSize = new Vector2(100f, 100f);

        [SerializeField]
        private Vector2 m_Spacing = Vector2.zero;

        public override float minWidth
        {
            get { return m_CellSize.x; }
        }

        public override float minHeight
        {
            get
            {
                float width = GetComponent<RectTransform>().sizeDelta.x;
                int columns = Mathf.Max(1, (int)Mathf.Floor((width + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
                int rows = (ActiveChildCount() + columns - 1) / columns;
                return rows == 0 ? 0f : rows * m_CellSize.y + (rows - 1) * m_Spacing.y;
            }
        }
    }
}
