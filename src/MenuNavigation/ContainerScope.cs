/*
 * Scope whose default-element behaviour is set from the inspector and which never blocks the scope
 * hierarchy.
 */
using UnityEngine;

namespace MenuNavigation
{
	public class ContainerScope : Scope 
	{
		[SerializeField]
		private bool ActivateAlwaysDefaultElement;

		protected override void Awake ()
		{
			base.Awake ();

			activateAlwaysDefaultElement = ActivateAlwaysDefaultElement;
			blockScopesHierarchy = false;
		}
	}
}
