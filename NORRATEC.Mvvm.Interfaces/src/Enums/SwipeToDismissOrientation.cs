namespace NORRATEC.Mvvm.Interfaces.Enums
{
    /// <summary>
    /// Dismiss Orientation
    /// </summary>
    public enum SwipeToDismissOrientation
    {
        /// <summary>
        /// Values start at 1, with Left as 2 and Right as 3, so zero matches no orientation.
        /// </summary>
        Bottom = 1,
        Left,
        Right
    }
}
