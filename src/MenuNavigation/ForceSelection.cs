/*
 * Moves navigation focus to the inspector-assigned element through the NavigationController
 * singleton.
 */
using UnityEngine;
using MenuNavigation;

namespace MenuNavigation
{
	public class ForceSelection : MonoBehaviour
	{
		[SerializeField]
		private NavigationElement elementToSelect;

		public void ForceSelect()
		{
			Singleton<NavigationController>.Instance.Activate (elementToSelect);
		}
	}
}
