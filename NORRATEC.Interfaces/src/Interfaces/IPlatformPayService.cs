using System.Threading.Tasks;
using NORRATEC.Interfaces.Models.PlatformPay;

namespace NORRATEC.Interfaces;

/// <summary>
/// The device wallet (Google Pay / Apple Pay).
/// </summary>
public interface IPlatformPayService
{
    /// <summary>
    /// Asks the wallet to pay the request's total; null, or a token with neither wallet token, when
    /// the user cancelled.
    /// </summary>
    Task<PlatformPaymentToken?> GetPlatformPaymentTokenAsync(PlatformPaymentPurchaseRequest paymentPurchaseRequest);

    /// <summary>
    /// Whether the wallet is set up and can pay.
    /// </summary>
    Task<bool> CanMakePaymentAsync();
}
