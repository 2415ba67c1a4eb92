/*
 * Stores app settings in MAUI Preferences, each under its own property name as the key. Unset
 * values fall back to these defaults: biometrics off, introduction pages and tips on, GoogleAppKey
 * null, theme Light.
 */
using Microsoft.Maui.Storage;
using System.Diagnostics.CodeAnalysis;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;

namespace NORRATEC.Core.Maui.Settings;

public class SettingsManager : ISettingsManager, IThemeSettings
{
    /// <summary>
    /// Held only in memory, unlike the other properties, so it is lost when the app restarts.
    /// </summary>
    public object? PnsIdentifier { get; set; }

    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    public bool IsBiometricAuthenticationEnabled
    {
        get => Preferences.Default.Get(nameof(IsBiometricAuthenticationEnabled), false);
        set => Preferences.Default.Set(nameof(IsBiometricAuthenticationEnabled), value);
    }

    public bool ShowIntroductionPages
    {
        get => Preferences.Default.Get(nameof(ShowIntroductionPages), true);
        set => Preferences.Default.Set(nameof(ShowIntroductionPages), value);
    }

    public bool ShowTips
    {
        get => Preferences.Default.Get(nameof(ShowTips), true);
        set => Preferences.Default.Set(nameof(ShowTips), value);
    }

    public string GoogleAppKey
    {
        get => Preferences.Default.Get(nameof(GoogleAppKey), default(string));
        set => Preferences.Default.Set(nameof(GoogleAppKey), value);
    }

    public Theme AppTheme
    {
        // The theme is stored as its int value. Any stored number is cast back to Theme without
        // range checking.
        get => (Theme)Preferences.Default.Get(nameof(AppTheme), (int)Theme.Light);
        set => Preferences.Default.Set(nameof(AppTheme), (int)value);
    }
}
