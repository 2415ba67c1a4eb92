namespace SolbeLio.CoreModule.Interfaces.Services;

/// <summary>
/// The PIN is held only in app memory. IsPinSet and Pin must agree, with Pin null whenever no PIN
/// is set.
/// </summary>
public interface ISolbeLioAccountChargeService
{
    /// <summary>
    /// Indicates if a PIN was set by the member already
    /// </summary>
    bool IsPinSet { get; }

    /// <summary>
    /// The member PIN if it was set; otherwise null
    /// </summary>
    string? Pin { get; }

    /// <summary>
    /// Attempts to set a PIN for the member in-memory
    /// </summary>
    /// <returns>True if it was successfully set; False otherwise</returns>
    bool TrySetPin(string pin);

    /// <summary>
    /// Removes the PIN for the member, from the app memory
    /// </summary>
    void RemovePin();
}
