using UnityEngine;

namespace MenuNavigation
{
    /// <summary>
    /// Holds the TV remote focus and hands the remote's touch directions, D-pad arrows and select
    /// click to the focused element, or to the last activated scope while no element holds the focus.
    /// </summary>
    public class NavigationController : Singleton<NavigationController>
    {
        // The arrow keys in the order of NavigationDirection.
        private static readonly KeyCode[] DirectionKeys = { KeyCode.LeftArrow, KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.DownArrow };

        public NavigationElement ActiveElement { get; set; }

        internal Scope ActiveScope { get; set; }

        private void OnEnable()
        {
            AppleRemoteTouch.OnExecuteDirection += OnExecuteDirection;
            AppleRemoteController.OnButtonClick += OnButtonClick;
        }

        private void OnDisable()
        {
            AppleRemoteTouch.OnExecuteDirection -= OnExecuteDirection;
            AppleRemoteController.OnButtonClick -= OnButtonClick;
        }

        public void Activate(NavigationElement element)
        {
            if (ActiveElement != null && ActiveElement != element)
            {
                ActiveElement.Deactivate();
            }
            element.Activate();
        }

        /// <summary>
        /// Like Activate, but the scope that held input is let go, so the element alone has it.
        /// </summary>
        public void ActivateOnlyElement(NavigationElement element)
        {
            if (ActiveScope != null && ActiveScope != element)
            {
                ActiveScope.Deactivate();
                ActiveScope = null;
            }
            Activate(element);
        }

        public void DeactivateCurrent()
        {
            if (ActiveElement != null)
            {
                ActiveElement.Deactivate();
                ActiveElement = null;
            }
            ActiveScope = null;
        }

        private NavigationElement Receiver
        {
            get { return ActiveElement != null ? ActiveElement : ActiveScope; }
        }

        private void Update()
        {
            for (int i = 0; i < DirectionKeys.Length; i++)
            {
                if (PlatformRecognition.IsTV && Receiver != null && Input.GetKeyDown(DirectionKeys[i]))
                {
                    Receiver.PerformNavigation(new NavigationInfo { Direction = (NavigationDirection)i });
                }
            }
        }

        private void OnExecuteDirection(NavigationDirectionV2 direction)
        {
            if (Receiver != null)
            {
                Receiver.PerformNavigation(new NavigationInfoV2 { Direction = direction });
            }
        }

        private void OnButtonClick(AppleRemoteController.Buttons button)
        {
            ClickableElement clickable = ActiveElement as ClickableElement;
            if (button == AppleRemoteController.Buttons.TouchButton && clickable != null)
            {
                clickable.PerformActionClick();
            }
        }
    }
}
