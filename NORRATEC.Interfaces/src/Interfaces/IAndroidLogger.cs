namespace NORRATEC.Interfaces;

/// <summary>
/// The Android system log.
/// </summary>
public interface IAndroidLogger
{
    void Info(string message);

    void Error(string message);
}
