using System.Collections.Generic;

namespace NORRATEC.Interfaces;

/// <summary>
/// The brand's Google Pay settings.
/// </summary>
public interface IGooglePayConfiguration
{
    bool IsTestModeEnabled { get; }
    string MerchantId { get; }
    string CountryCode { get; }
    string CurrencyCode { get; }
    /// <summary>
    /// The payment gateway Google Pay tokenizes for (e.g. "windcave").
    /// </summary>
    string GatewayMerchant { get; }
    string MerchantName { get; }
    IEnumerable<string?> PaymentNetworks { get; }
    IEnumerable<string?> AuthMethods { get; }
}
