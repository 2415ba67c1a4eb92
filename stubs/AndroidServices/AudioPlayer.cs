// Stand-in for the Android implementation of IAudioPlayer (NORRATEC.Services.Maui's AudioPlayer, Android's MediaPlayer): the sound is read from the app's resources and "played" by logging it.
using MITAREL.Agnostics.Abstractions.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Tools;

namespace AndroidServices;

public class AudioPlayer : IAudioPlayer
{
    private readonly IMitarelLogger _logger;

    public AudioPlayer(IMitarelLogger logger)
    {
        _logger = logger;
    }

    public void Play(string audioPath)
    {
        if (string.IsNullOrEmpty(audioPath))
        {
            return;
        }

        try
        {
            using var audioStream = AudioTools.GetAudioStreamFromEmbeddedResource(audioPath);
            if (audioStream is null)
            {
                return;
            }

            _logger.Information($"[audio] plays {audioPath} ({audioStream.Length} bytes)");
        }
        catch (Exception exception)
        {
            _logger.Error(exception);
        }
    }
}
