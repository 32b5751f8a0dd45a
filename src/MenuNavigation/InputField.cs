/*
 * Navigation element that wraps a Unity UI InputField. When the object is active in the hierarchy,
 * a click runs the base click and then activates the field for text entry.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MenuNavigation
{
	[RequireComponent(typeof(UnityEngine.UI.InputField))]
	public class InputField : ClickableElement
	{
		protected UnityEngine.UI.InputField inputField;
		
		protected override void Awake ()
		{
			base.Awake ();
			inputField = GetComponent<UnityEngine.UI.InputField> ();
		}

        public override void PerformActionClick()
        {
            if (gameObject.activeInHierarchy)
            {
                base.PerformActionClick();

                inputField.ActivateInputField();
            }
        }
    }
}
