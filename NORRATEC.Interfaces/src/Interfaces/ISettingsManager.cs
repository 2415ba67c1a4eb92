namespace NORRATEC.Interfaces;

/// <summary>
/// The app's settings kept on the device.
/// </summary>
public interface ISettingsManager
{
    /// <summary>
    /// The identifier the push notification service gave this device at registration.
    /// </summary>
    object? PnsIdentifier { get; set; }

    bool IsBiometricAuthenticationEnabled { get; set; }

    string GoogleAppKey { get; }
}
