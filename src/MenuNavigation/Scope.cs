using UnityEngine;

namespace MenuNavigation
{
    /// <summary>
    /// A navigation element that holds others: activating it passes the focus to the element it
    /// held last, or to its default element.
    /// </summary>
    public class Scope : NavigationElement
    {
        [SerializeField]
        private NavigationElement defaultElement;

        protected bool activateAlwaysDefaultElement;
        /// <summary>
        /// While set, a step with no neighbour inside the scope goes nowhere instead of leaving it.
        /// </summary>
        protected internal bool blockScopesHierarchy = true;

        internal NavigationElement lastActiveElement;

        /// <summary>
        /// The scope keeps remote input while no element holds the focus (see Slider).
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            NavigationController.Instance.ActiveScope = this;

            NavigationElement target = activateAlwaysDefaultElement || lastActiveElement == null ? defaultElement : lastActiveElement;
            if (target != null && target != this)
            {
                NavigationController.Instance.Activate(target);
            }
        }
    }
}
