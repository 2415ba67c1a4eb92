using NORRATEC.Interfaces.Attributes;

namespace NORRATEC.Interfaces.Enums;

/// <summary>
/// Each member gives the lowest server version that supports it; compare it with the server version
/// before enabling the feature.
/// </summary>
public enum Feature
{
  [MinimumApiVersion(21, 12, 6)] Tipping = 0,
  [MinimumApiVersion(21, 12, 6)] PayByPoints = 1,
  [MinimumApiVersion(23, 4, 0)] TableOrdering = 2, 
  [MinimumApiVersion(23, 4, 0)] DiscountDollars = 3,
  [MinimumApiVersion(23, 4, 0)] Delivery = 4,
  [MinimumApiVersion(23,10,0)] JalriLor = 5,
  [MinimumApiVersion(23,4,0)] WalletPasses = 6,
  // Requested by the brand apps (SelmeTra.Maui, LorbeBex.Maui); no server version is known to gate them.
  [MinimumApiVersion(0, 0, 0)] AppleLogin = 7,
  [MinimumApiVersion(0, 0, 0)] HTTP_NETWORK_STACK = 8,
}
