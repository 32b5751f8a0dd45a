namespace MenuNavigation
{
    /// <summary>
    /// The four steps of the remote's direction keys, in the order of the Navigation fields.
    /// </summary>
    public enum NavigationDirection
    {
        Left,
        Up,
        Right,
        Down
    }
}
