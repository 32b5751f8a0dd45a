/*
 * Navigation element that wraps a Unity UI Button. A navigation click invokes the button's
 * onClick, and while the element is enabled, onClick also ends any attached tutorial. If the
 * object is disabled after such a click while it still holds navigation focus, focus moves to the
 * alternative element.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MenuNavigation
{
	[RequireComponent(typeof(UnityEngine.UI.Button))]
	public class Button : ClickableElement
	{
		[Header("Button")]
		[SerializeField]
		private bool isAvailableWhenNotEnable = true;
		[SerializeField]
		protected NavigationElement alternativeElement;

		protected UnityEngine.UI.Button button;

		private bool wasClick = false;

		protected override void Awake ()
		{
			base.Awake ();
			button = GetComponent<UnityEngine.UI.Button> ();
		}

		protected override void OnEnable()
		{
			// The listener is added on each enable and removed in OnDisable, so it is never
			// registered twice.
			button.onClick.AddListener (EndTutorialIfAvailable);
		}

		private void OnDisable()
		{
			if (button != null) 
			{
				button.onClick.RemoveListener (EndTutorialIfAvailable);
			}

			if (wasClick && alternativeElement != null) 
			{
				if (Singleton<NavigationController>.Instance != null && Singleton<NavigationController>.Instance.ActiveElement == this)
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

		public override bool IsElementAvailable()
		{
			bool alternativeConditionNeeded = true;
			// When isAvailableWhenNotEnable is true, the element is available whatever the
			// button's state. Otherwise the button or its target graphic must be active and
			// enabled. Because alternativeConditionNeeded is true, each comparison yields the
			// value itself.
			bool isAvailable = isAvailableWhenNotEnable;
			if (button != null)
			{
				isAvailable |= button.isActiveAndEnabled == alternativeConditionNeeded;

				if (button.targetGraphic != null)
				{
					isAvailable |= button.targetGraphic.isActiveAndEnabled == alternativeConditionNeeded;
				}
			}
			return base.IsElementAvailable () && isAvailable == alternativeConditionNeeded;
		}

		public override void PerformActionClick()
		{
			if (gameObject.activeInHierarchy && button.interactable)
            {
                base.PerformActionClick();

				// Marks the click, so that if the click disables this object, OnDisable hands
				// focus to the alternative element.
				wasClick = true;
				
				button.onClick.Invoke();
			}
		}
	}
}
