// Stand-in for the Unity engine (UnityEngine.EventSystems: UIBehaviour, EventSystem, event data, raycaster): not Unity's code.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which records the selection and sends deselect
        /// and select events.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected)
        {
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            current = this;
        }

        protected override void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
            base.OnDisable();
        }
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
