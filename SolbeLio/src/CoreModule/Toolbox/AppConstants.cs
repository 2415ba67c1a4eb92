namespace SolbeLio.CoreModule.Toolbox;

public static class AppConstants
{
    /// <summary>
    /// Quiet time after the last keystroke in a search bar before the search runs.
    /// </summary>
    public static TimeSpan SearchBarsThrottle { get; } = TimeSpan.FromMilliseconds(500);
}
