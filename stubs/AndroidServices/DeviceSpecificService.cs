// Stand-in for the Android implementation of IDeviceSpecificService (NORRATEC.Services.Maui's DeviceSpecificService): the insets and tab bar of Android's standard system bars on this phone's display; the system settings are "opened" by logging.
using MITAREL.Agnostics.Abstractions.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Mvvm.Interfaces;

namespace AndroidServices;

public class DeviceSpecificService : IDeviceSpecificService
{
    /// <summary>
    /// Android's navigation bar height (navigation_bar_height) in device-independent units.
    /// </summary>
    private const double NavigationBarHeight = 48;

    /// <summary>
    /// Android's bottom navigation height (design_bottom_navigation_height) in device-independent units.
    /// </summary>
    private const double BottomNavigationHeight = 56;

    private readonly IStatusBarService _statusBarService;
    private readonly IMitarelLogger _logger;

    public DeviceSpecificService(IStatusBarService statusBarService, IMitarelLogger logger)
    {
        _statusBarService = statusBarService;
        _logger = logger;
    }

    /// <summary>
    /// As on Android: the status bar at the top, the navigation bar at the bottom, no side insets.
    /// </summary>
    public NorratecThickness GetSafeAreaInsets()
        => new(0, _statusBarService.GetHeight(), 0, NavigationBarHeight);

    /// <summary>
    /// In pixels, as Android gives it (not divided by the density).
    /// </summary>
    public double GetTabBarHeight()
        => BottomNavigationHeight * DeviceDisplay.Current.MainDisplayInfo.Density;

    public void ShowSystemSettingsUI()
    {
        _logger.Information("[phone] opens the system settings");
    }
}
