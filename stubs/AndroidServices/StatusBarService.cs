// Stand-in for the Android implementation of IStatusBarService (NORRATEC.Services.Maui's StatusBarService): the phone's status bar is Android's standard 24 dp one; showing, hiding and its colours are logged.
using MITAREL.Agnostics.Abstractions.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using Color = System.Drawing.Color;

namespace AndroidServices;

public class StatusBarService : IStatusBarService
{
    /// <summary>
    /// Android's status bar height (status_bar_height) in device-independent units.
    /// </summary>
    private const double StatusBarHeight = 24;

    private readonly IMitarelLogger _logger;

    public StatusBarService(IMitarelLogger logger)
    {
        _logger = logger;
    }

    public double GetHeight() => StatusBarHeight;

    public void HideStatusBar()
    {
        _logger.Debug("[status bar] hidden");
    }

    public void ShowStatusBar()
    {
        _logger.Debug("[status bar] shown");
    }

    public void SetStatusBarContentColorStyle(ColorStyle contentColorStyle, Color? statusBarColor = null)
    {
        // As on Android, the bar keeps its colour when none is given.
        _logger.Debug(statusBarColor is { } color
            ? $"[status bar] {contentColorStyle} content on {color.Name}"
            : $"[status bar] {contentColorStyle} content");
    }
}
