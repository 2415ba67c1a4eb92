using System.Collections.Generic;

namespace NORRATEC.Interfaces;

/// <summary>
/// The brand's Apple Pay settings.
/// </summary>
public interface IApplePayConfiguration
{
    string MerchantId { get; }
    string CountryCode { get; }
    string CurrencyCode { get; }
    IEnumerable<string?> PaymentNetworks { get; }
}
