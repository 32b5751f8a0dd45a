/*
 * Base for navigation elements that respond to a click. Subclasses override PerformActionClick and
 * may end the optional tutorial scope.
 */
using UnityEngine.EventSystems;

namespace MenuNavigation
{
	public class ClickableElement : NavigationElement
	{
		public TutorialScope TutorialScreen { get; set; }

		protected override void Awake ()
		{
			base.Awake ();
		}

		protected override void OnEnable ()
		{
			base.OnEnable();
		}

		public virtual void PerformActionClick()
		{
		}

		protected void EndTutorialIfAvailable()
		{
			if (TutorialScreen != null) 
			{
				TutorialScreen.EndTutorial ();
			}
		}

		public override void Activate ()
		{
			// Unity's own UI selection is cleared before navigation activation proceeds.
			if (EventSystem.current != null) 
			{
				EventSystem.current.SetSelectedGameObject (null);
			}
			base.Activate();
		}
	}
}
