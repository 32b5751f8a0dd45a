/*
 * Clicks a Unity UI Button by running its pointer-down and pointer-up handlers with a synthetic
 * pointer event, and also ends any attached tutorial. If the object is disabled after such a
 * click, focus moves to the alternative element.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace MenuNavigation
{
	[RequireComponent(typeof(UnityEngine.UI.Button))]
	public class ButtonWithEvents : ClickableElement
	{
		[Header("Button")]
		[SerializeField]
		private NavigationElement alternativeElement;

		protected UnityEngine.UI.Button button;

		private bool wasClick = false;

		protected override void Awake ()
		{
			base.Awake ();
			button = GetComponent<UnityEngine.UI.Button> ();
		}


		private void OnDisable()
		{
			// Unlike Button, focus moves here even if this element is no longer the active one.
			if (wasClick && alternativeElement != null) 
			{
				if (Singleton<NavigationController>.Instance != null)
				{
					Singleton<NavigationController>.Instance.Activate (alternativeElement);
				}

				wasClick = false;
			}
		}

		public override void Activate ()
		{
			base.Activate ();
		}

		public override void PerformActionClick()
		{
				base.PerformActionClick();

				wasClick = true;
			
				// The same event object is used for both the down and the up handler.
				PointerEventData pointer = new PointerEventData(EventSystem.current);

				ExecuteEvents.Execute(button.gameObject, pointer, ExecuteEvents.pointerDownHandler);
				ExecuteEvents.Execute(button.gameObject, pointer, ExecuteEvents.pointerUpHandler);

				EndTutorialIfAvailable ();
		}
    }
}
