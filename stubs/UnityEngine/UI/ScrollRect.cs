// Stand-in for the Unity engine (UnityEngine.UI: ScrollRect): not Unity's code.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // Keeps the scroll state and takes drag events; nothing moves by itself.
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        [SerializeField]
        private float m_VerticalNormalizedPosition = 1f;

        public Vector2 velocity { get; set; }

        public float verticalNormalizedPosition
        {
            get { return m_VerticalNormalizedPosition; }
            set { m_VerticalNormalizedPosition = value; }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
