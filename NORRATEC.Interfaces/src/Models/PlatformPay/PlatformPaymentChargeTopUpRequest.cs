using NORRATEC.Interfaces.Enums.PlatformPay;

namespace NORRATEC.Interfaces.Models.PlatformPay;

/// <summary>
/// A top-up of the member's account paid with the device wallet: the amount and the account
/// provider to top up.
/// </summary>
public sealed record PlatformPaymentChargeTopUpRequest(decimal Total, NorratecAccountProviderType ProviderType);
