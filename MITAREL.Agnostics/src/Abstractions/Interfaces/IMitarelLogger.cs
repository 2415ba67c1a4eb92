namespace MITAREL.Agnostics.Abstractions.Interfaces;

/// <summary>
/// The logger every part writes to: errors carry the exception, the other levels a message.
/// </summary>
public interface IMitarelLogger
{
    void Error(Exception exception, string? message = null);

    void Warning(string message);

    void Information(string message);

    void Debug(string message);
}
