
namespace SolbeLio.StoresModule.Enums;

/// <summary>
/// Defines the reason why the location list is empty.
/// </summary>
[Flags]
public enum LocationListEmptyReason
{
    /// <summary>
    /// Flags, so several reasons can be set at once; test them with HasFlag, not equality.
    /// </summary>
    None = 0,
    
    LocationServicesDisabled = 1,
    
    NoStoresFound = 2,
    
    NoFavorites = 4,
    
    UserSignedOut = 8
}
