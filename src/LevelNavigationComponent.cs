/*
 * When the object is active in the hierarchy, a navigation click runs the base click and then
 * triggers the level input module's mouse-up.
 */
using Unravel;
using UnityEngine;
using MenuNavigation;

public class LevelNavigationComponent : ClickableElement
{
	[SerializeField]
	private LevelInputModule inputModule;

	public override void PerformActionClick()
	{
		if (gameObject.activeInHierarchy)
		{
			base.PerformActionClick();

			inputModule.OnMouseUpAsButton ();
		}
	}
}
