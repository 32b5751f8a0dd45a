using UnityEngine;

namespace MenuNavigation
{
    /// <summary>
    /// One focusable item of the TV remote navigation: its neighbour in each direction, the scope
    /// it sits in and the highlight shown while it holds the focus.
    /// </summary>
    public class NavigationElement : MonoBehaviour
    {
        [SerializeField]
        protected Navigation navigation = new Navigation();
        [SerializeField]
        private Hightlight hightlight;

        private Scope scope;

        protected virtual void Awake()
        {
            SetScope();
        }

        /// <summary>
        /// Hightlight drops its look when disabled, so an element enabled again while it holds the
        /// focus shows it again.
        /// </summary>
        protected virtual void OnEnable()
        {
            NavigationController controller = NavigationController.Instance;
            if (hightlight != null && controller != null && controller.ActiveElement == this)
            {
                hightlight.Activate(true);
            }
        }

        /// <summary>
        /// The scope is the nearest Scope above this object; callers that move the object under
        /// another parent call this again.
        /// </summary>
        public void SetScope()
        {
            scope = transform.parent != null ? transform.parent.GetComponentInParent<Scope>() : null;
        }

        public Navigation GetNavigation()
        {
            return navigation;
        }

        public NavigationElement GetElementAt(NavigationDirection direction)
        {
            switch (direction)
            {
                case NavigationDirection.Left:
                    return navigation.Left;
                case NavigationDirection.Up:
                    return navigation.Up;
                case NavigationDirection.Right:
                    return navigation.Right;
                case NavigationDirection.Down:
                    return navigation.Down;
            }
            return null;
        }

        /// <summary>
        /// Maps the touch sectors onto the four neighbours the way Slider does.
        /// </summary>
        public NavigationElement GetElementAt(NavigationDirectionV2 direction)
        {
            if (Utilities.IsMatch(NavigationDirectionV2.WW, direction))
            {
                return navigation.Left;
            }
            if (Utilities.IsMatch(NavigationDirectionV2.NN, direction))
            {
                return navigation.Up;
            }
            if (Utilities.IsMatch(NavigationDirectionV2.SS, direction))
            {
                return navigation.Down;
            }
            if (Utilities.IsMatch(NavigationDirectionV2.EE, direction))
            {
                return navigation.Right;
            }
            return null;
        }

        public virtual bool IsElementAvailable()
        {
            return gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Shows the highlight and takes the focus; the scope remembers this element as the one to
        /// return to.
        /// </summary>
        public virtual void Activate()
        {
            if (hightlight != null)
            {
                hightlight.Activate(true);
            }
            if (scope != null)
            {
                scope.lastActiveElement = this;
            }
            NavigationController.Instance.ActiveElement = this;
        }

        public virtual void Deactivate()
        {
            if (hightlight != null)
            {
                hightlight.Activate(false);
            }
        }

        /// <summary>
        /// Moves the focus to the neighbour in that direction; without one, a scope that does not
        /// block its hierarchy moves on from its own neighbours.
        /// </summary>
        public virtual void PerformNavigation(NavigationInfo navigationInfo)
        {
            NavigationElement next = GetElementAt(navigationInfo.Direction);
            if (next != null)
            {
                NavigateTo(next, navigationInfo);
            }
            else if (scope != null && !scope.blockScopesHierarchy)
            {
                scope.PerformNavigation(navigationInfo);
            }
        }

        public virtual void PerformNavigation(NavigationInfoV2 navigationInfoV2)
        {
            NavigationElement next = GetElementAt(navigationInfoV2.Direction);
            if (next != null)
            {
                NavigateTo(next, navigationInfoV2);
            }
            else if (scope != null && !scope.blockScopesHierarchy)
            {
                scope.PerformNavigation(navigationInfoV2);
            }
        }

        /// <summary>
        /// An unavailable element is skipped: the step goes on to its own neighbour in the same
        /// direction.
        /// </summary>
        protected void NavigateTo(NavigationElement element, NavigationInfo navigationInfo)
        {
            if (element == null)
            {
                return;
            }
            if (element.IsElementAvailable())
            {
                NavigationController.Instance.Activate(element);
            }
            else
            {
                NavigateTo(element.GetElementAt(navigationInfo.Direction), navigationInfo);
            }
        }

        protected void NavigateTo(NavigationElement element, NavigationInfoV2 navigationInfoV2)
        {
            if (element == null)
            {
                return;
            }
            if (element.IsElementAvailable())
            {
                NavigationController.Instance.Activate(element);
            }
            else
            {
                NavigateTo(element.GetElementAt(navigationInfoV2.Direction), navigationInfoV2);
            }
        }
    }
}
