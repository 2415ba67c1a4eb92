namespace NORRATEC.Interfaces;

/// <summary>
/// Work the app starts once and that then runs by itself in the background.
/// </summary>
public interface IBackgroundWorker
{
    void Run();
}
