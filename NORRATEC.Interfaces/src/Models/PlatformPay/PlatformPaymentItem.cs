namespace NORRATEC.Interfaces.Models.PlatformPay;

/// <summary>
/// One line shown on the wallet's payment sheet.
/// </summary>
public sealed record PlatformPaymentItem(string Name, decimal Price);
