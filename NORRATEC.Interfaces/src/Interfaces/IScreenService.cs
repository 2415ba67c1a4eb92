namespace NORRATEC.Interfaces;

/// <summary>
/// The brightness of the app's screen, from 0 to 1.
/// </summary>
public interface IScreenService
{
    /// <summary>
    /// Null when it cannot be read.
    /// </summary>
    float? GetBrightness();

    void SetBrightness(float brightness);
}
