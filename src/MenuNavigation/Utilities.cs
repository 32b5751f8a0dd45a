namespace MenuNavigation
{
    public static class Utilities
    {
        /// <summary>
        /// True when the two directions share a sector, e.g. NEN matches NN.
        /// </summary>
        public static bool IsMatch(NavigationDirectionV2 first, NavigationDirectionV2 second)
        {
            return (first & second) != 0;
        }
    }
}
