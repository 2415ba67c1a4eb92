namespace SolbeLio.CoreModule.Interfaces.Services;

/// <summary>
/// Service for Sign With Apple implementation.
/// </summary>
public interface ISolbeLioSignWithAppleService
{
    /// <summary>
    /// Check if Sign In With Apple is available on the device.
    /// </summary>
    bool IsSignWithAppleAvailable { get; }
    
    /// <summary>
    /// Sign In With Apple.
    /// </summary>
    Task<bool> SignInWithAppleAsync();
}
