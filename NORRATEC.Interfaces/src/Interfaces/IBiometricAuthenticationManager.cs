using System.Threading.Tasks;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces;

/// <summary>
/// Checks the user with the phone's biometrics (fingerprint or face) when they have turned it on.
/// </summary>
public interface IBiometricAuthenticationManager
{
    Task<DeviceAuthenticationType> GetAuthenticationTypeAsync();

    /// <summary>
    /// Turns the check on after a successful prompt; true when it is on.
    /// </summary>
    Task<bool> TryTurnBiometricAuthenticationOnAsync();

    void TurnBiometricAuthenticationOff();

    Task<bool> AuthenticateBiometricAsync(bool lockoutIfFail = true, bool respectReuseTimeout = false);

    Task<bool> IsBiometricAuthenticationEnabledAsync();
}
