/*
 * Highlight whose init, activate and deactivate hooks are empty, so selection causes no visual
 * change.
 */
using UnityEngine;

namespace MenuNavigation
{
	public class ButtonHightlightDoNothing : Hightlight
	{
		protected override void Activate ()
		{
			
		}

		protected override void Deactivate ()
		{

		}

		protected override void Init ()
		{

		}
	}
}
