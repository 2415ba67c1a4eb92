using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Interfaces.Services;

/// <summary>
/// Validation is only a balance inquiry and changes nothing. The wallet is credited solely by
/// TopUpWithGiftCardAsync, which reports success as a bool.
/// </summary>
public interface ISolbeLioAccountProviderService
{
    /// <summary>
    /// Verify a gift card by doing a balance inquiry request.
    /// </summary>
    /// <param name="cardNumber">Gift card number</param>
    /// <param name="securityCode">Gift card security code</param>
    /// <returns><see cref="SolbeLioValidateGiftCardResponse"/> with the gift card balance detail (if valid)</returns>
    Task<SolbeLioValidateGiftCardResponse> ValidateGiftCardAsync(string cardNumber, string securityCode);

    /// <summary>
    /// Top up wallet with gift card
    /// </summary>
    /// <param name="cardNumber">Gift card number</param>
    /// <param name="securityCode">Gift card security code</param>
    Task<bool> TopUpWithGiftCardAsync(string cardNumber, string securityCode);
}
