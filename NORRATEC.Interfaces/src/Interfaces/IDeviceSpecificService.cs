using NORRATEC.Interfaces.Models;

namespace NORRATEC.Interfaces;

/// <summary>
/// Measures and settings of the phone the app runs on.
/// </summary>
public interface IDeviceSpecificService
{
    /// <summary>
    /// The screen edges the system bars cover, in device-independent units.
    /// </summary>
    NorratecThickness GetSafeAreaInsets();

    double GetTabBarHeight();

    void ShowSystemSettingsUI();
}
