/*
 * Holds the neighbouring NavigationElement for each of four directions and is serializable for the
 * inspector.
 */
using System;

namespace MenuNavigation
{
    [Serializable]
    public class Navigation
    {
        public NavigationElement Left;
        public NavigationElement Up;
        public NavigationElement Right;
        public NavigationElement Down;
    }
}
