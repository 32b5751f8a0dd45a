/*
 * Button that turns upward navigation into a pause/play press on the gameplay menu controller
 * instead of moving focus. Every other direction navigates normally.
 */
using UnityEngine;

namespace MenuNavigation
{
	public class GameplayMenuButton : Button
	{
		[SerializeField]
		private GameplayMenuController_TV menuController;

		public override void PerformNavigation (NavigationInfo navigationInfo)
		{
			if (navigationInfo.Direction == NavigationDirection.Up)
			{
				menuController.OnAppleRemoteButtonClick (AppleRemoteController.Buttons.Pause_Play);
			}
			else
			{
				base.PerformNavigation (navigationInfo);
			}
		}

        public override void PerformNavigation(NavigationInfoV2 navigationInfoV2)
        {
            // Same rule for V2 navigation info, with NN taking the place of Up.
            if (Utilities.IsMatch(navigationInfoV2.Direction, NavigationDirectionV2.NN))
            {
                menuController.OnAppleRemoteButtonClick(AppleRemoteController.Buttons.Pause_Play);
            }
            else
            {
                base.PerformNavigation(navigationInfoV2);
            }
        }
    }
}
