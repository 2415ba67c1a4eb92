namespace MITAREL.Agnostics.Abstractions.Helpers;

/// <summary>
/// The one clock of the app.
/// </summary>
public static class DateTimeProvider
{
    public static DateTime Now => DateTime.Now;

    public static DateTime Today => DateTime.Today;

    public static DateTime UtcNow => DateTime.UtcNow;
}
