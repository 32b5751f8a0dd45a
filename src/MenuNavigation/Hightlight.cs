/*
 * Base for selection visuals. The first enable runs Init and then shows the deselected state,
 * every disable resets to deselected, and Activate(bool) switches between the two.
 */
using UnityEngine;

namespace MenuNavigation
{
	public abstract class Hightlight : MonoBehaviour
	{
		private bool isFirstOnEnable = true;

		protected abstract void Init ();

		protected abstract void Activate ();

		protected abstract void Deactivate ();

		private void OnEnable()
		{
			if (isFirstOnEnable) 
			{
				Init ();
				Activate (false);
				isFirstOnEnable = false;
			}
		}

		private void OnDisable()
		{
			Deactivate ();
		}

		public void Activate(bool state)
		{
			if (state)
			{
				Activate ();
			}
			else
			{
				Deactivate ();
			}
		}
	}
}
