/*
 * Pairs a NavigationDirectionV2 with a NavigationElement, serializable so it can be set in the
 * inspector.
 */
using System;

namespace MenuNavigation
{
    [Serializable]
    public class NavigationLabel
    {
        public NavigationDirectionV2 direction;
        public NavigationElement element;
    }
}
