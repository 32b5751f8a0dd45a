using UnityEngine;
using UnityEngine.UI;

namespace MenuNavigation
{
    [RequireComponent(typeof(UnityEngine.UI.Toggle))]
    public class Toggle : ClickableElement
    {
        private UnityEngine.UI.Toggle toggle;
        /// <summary>
        /// Does not call base.Awake, so any setup in ClickableElement.Awake is skipped for toggles.
        /// </summary>
        protected override void Awake()
        {
            toggle = GetComponent<UnityEngine.UI.Toggle>();
        }

        /// <summary>
        /// Inactive toggles ignore clicks; setting isOn raises onValueChanged with the new state.
        /// </summary>
        public override void PerformActionClick()
        {
            if (gameObject.activeInHierarchy)
            {
                base.PerformActionClick();
                toggle.isOn = !toggle.isOn;
            }
        }
    }
}
