/*
 * Maps Apple remote buttons to inspector-assigned events: Menu fires the back event, Pause_Play
 * fires the play-pause event and TouchButton fires the touch event.
 */
using UnityEngine.Events;
using UnityEngine;

namespace MenuNavigation
{
	public class AppleRemoteButtonsSupport : MonoBehaviour 
	{
		[SerializeField]
		private AppleRemoteButtonClick backButton;
		[SerializeField]
		private AppleRemoteButtonClick playPauseButton;
		[SerializeField]
		private AppleRemoteButtonClick touchButton;

		/// <summary>
		/// A concrete serializable subclass lets this parameterless event be assigned in the
		/// inspector.
		/// </summary>
		[System.Serializable]
		public class AppleRemoteButtonClick : UnityEvent {}

		public void OnClick(AppleRemoteController.Buttons button)
		{
			switch (button) 
			{
			case AppleRemoteController.Buttons.Menu:
				backButton.Invoke ();
				break;
			case AppleRemoteController.Buttons.Pause_Play:
				playPauseButton.Invoke ();
				break;
			case AppleRemoteController.Buttons.TouchButton:
				touchButton.Invoke ();
				break;
			// Any other button value is ignored.
			default:
				break;
			}
		}
	}
}
