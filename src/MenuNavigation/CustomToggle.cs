/*
 * When active in the hierarchy, a navigation click runs the base click and then the options
 * toggle's click.
 */
namespace MenuNavigation
{
	public class CustomToggle : ClickableElement
	{
		[UnityEngine.SerializeField]
		private GUI_OptionsToggle toggle;

		public override void PerformActionClick()
		{
			if (gameObject.activeInHierarchy)
			{
				base.PerformActionClick();

				toggle.OnButtonClicked ();
			}
		}
	}
}
