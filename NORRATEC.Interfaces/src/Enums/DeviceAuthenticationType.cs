namespace NORRATEC.Interfaces.Enums;

/// <summary>
/// The way the phone can check its user.
/// </summary>
public enum DeviceAuthenticationType
{
    None,
    Fingerprint,
    FaceRecognition,
    /// <summary>
    /// No biometrics enrolled, but the phone can check the user another way (PIN, pattern).
    /// </summary>
    FingerprintReaderAvailable
}
