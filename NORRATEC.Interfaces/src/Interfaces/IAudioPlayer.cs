namespace NORRATEC.Interfaces;

/// <summary>
/// Plays the app's sounds.
/// </summary>
public interface IAudioPlayer
{
    /// <summary>
    /// Plays the sound embedded in the app under the given path.
    /// </summary>
    void Play(string audioPath);
}
