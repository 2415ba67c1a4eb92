namespace NORRATEC.Interfaces.Models;

/// <summary>
/// The outcome of a biometric (fingerprint or face) check: whether the user was authenticated.
/// </summary>
public sealed record BiometricAuthenticationResult(bool Authenticated);
