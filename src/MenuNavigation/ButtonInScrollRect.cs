/*
 * Button inside a scroll rect that adds scroll velocity when navigation moves up or down toward a
 * neighbouring element, and then runs the base navigation. Both navigation-info overloads follow
 * the same rule. Init lets code set the scroll rect and force in place of the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MenuNavigation
{
	public class ButtonInScrollRect : Button 
	{
		[SerializeField]
		private ScrollRect scrollRect;
		[SerializeField]
		private float force;

		public void Init(ScrollRect scrollRect, float force)
		{
			this.scrollRect = scrollRect;
			this.force = force;
		}

		public override void PerformNavigation (NavigationInfo navigationInfo)
		{
			// Velocity changes only if a neighbour exists in that direction.
			if (GetElementAt(navigationInfo.Direction) != null)
			{
				// Up gives -force and down gives +force. With force 500, moving down adds (0,
				// 500); other directions add zero.
				int forceSign = 0;
				if (navigationInfo.Direction == NavigationDirection.Up)
				{
					forceSign = -1;
				}
				if (navigationInfo.Direction == NavigationDirection.Down)
				{
					forceSign = 1;
				}
				scrollRect.velocity += new Vector2(0, forceSign * force);
			}

			base.PerformNavigation (navigationInfo);
        }

        public override void PerformNavigation(NavigationInfoV2 navigationInfoV2)
        {
            if (GetElementAt(navigationInfoV2.Direction) != null)
            {
                // Same rule for V2 info, with NN in place of Up and SS in place of Down.
                int forceSign = 0;
                if (Utilities.IsMatch(navigationInfoV2.Direction, NavigationDirectionV2.NN))
                {
                    forceSign = -1;
                }
                if (Utilities.IsMatch(navigationInfoV2.Direction, NavigationDirectionV2.SS))
                {
                    forceSign = 1;
                }
                scrollRect.velocity += new Vector2(0, forceSign * force);
            }

            base.PerformNavigation(navigationInfoV2);
        }
    }
}
