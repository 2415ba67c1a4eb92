namespace NORRATEC.Logging.Abstractions.Enums
{
    /// <summary>
    /// The direction of a navigation step.
    /// </summary>
    public enum Flow
    {
        Entering,
        Leaving,

        // Another name callers use for entering a page.
        NextForward = Entering
    }
}
