using System;
using System.Threading.Tasks;

namespace NORRATEC.Interfaces;

/// <summary>
/// The app's texts and rules for the biometric check.
/// </summary>
public interface IBiometricAuthenticationManagerConfig
{
    string AuthenticationPromptTitle { get; }

    string AuthenticationPromptReason { get; }

    /// <summary>
    /// How long a successful check is reused without prompting again.
    /// </summary>
    TimeSpan AuthenticationTimeout { get; }

    /// <summary>
    /// Locks the app after a failed check.
    /// </summary>
    Task TurnLockoutOnAsync();
}
