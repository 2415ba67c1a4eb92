/*
 * Exposes app settings as properties. Each one is persisted through Xamarin.Essentials Preferences
 * under a key equal to the property's name, except PnsIdentifier, which lives only in this
 * instance's memory.
 */
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using Xamarin.Essentials;

namespace NORRATEC.Core.Xamarin.Settings
{
    public class SettingsManager : ISettingsManager, IThemeSettings
    {
        /// <summary>
        /// This value is not written to Preferences, so any new instance starts without it.
        /// </summary>
        public object PnsIdentifier { get; set; }

        /// <summary>
        /// Indicates whether biometric authentication is enabled
        /// </summary>
        public bool IsBiometricAuthenticationEnabled
        {
            get => Preferences.Get(nameof(IsBiometricAuthenticationEnabled), false);
            set => Preferences.Set(nameof(IsBiometricAuthenticationEnabled), value);
        }

        /// <summary>
        /// Indicates whether introduction pages should be shown
        /// </summary>
        public bool ShowIntroductionPages
        {
            // Reads true until a value has been stored, unlike the biometric flag, which defaults
            // to false.
            get => Preferences.Get(nameof(ShowIntroductionPages), true);
            set => Preferences.Set(nameof(ShowIntroductionPages), value);
        }

        /// <summary>
        /// Indicates whether any tips should be shown
        /// </summary>
        public bool ShowTips
        {
            get => Preferences.Get(nameof(ShowTips), true);
            set => Preferences.Set(nameof(ShowTips), value);
        }

        public string GoogleAppKey
        {
            get => Preferences.Get(nameof(GoogleAppKey), null);
            set => Preferences.Set(nameof(GoogleAppKey), value);
        }

        public Theme AppTheme
        {
            // The theme is stored as its integer value and cast back on read. When nothing has
            // been stored, 0 is read and cast to Theme.
            get => (Theme) Preferences.Get(nameof(AppTheme), 0);
            set => Preferences.Set(nameof(AppTheme), (int) value);
        }
    }
}
