// Stand-in for the Android implementation of IScreenService (NORRATEC.Services.Maui's ScreenService, the window's brightness): the brightness is kept here and logged when set.
using MITAREL.Agnostics.Abstractions.Interfaces;
using NORRATEC.Interfaces;

namespace AndroidServices;

public class ScreenService : IScreenService
{
    private readonly IMitarelLogger _logger;

    /// <summary>
    /// Android's window brightness starts at -1: the system's own brightness.
    /// </summary>
    private float _brightness = -1;

    public ScreenService(IMitarelLogger logger)
    {
        _logger = logger;
    }

    public float? GetBrightness() => _brightness;

    public void SetBrightness(float brightness)
    {
        _brightness = brightness;
        _logger.Debug($"[screen] brightness {brightness:0.##}");
    }
}
