using System.Threading;
using System.Threading.Tasks;
using ApiService.DTO.CreditCard;
using ApiService.DTO.Enums;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.Models;
using NORRATEC.Interfaces.Models.PlatformPay;
using MITAREL.Agnostics.Abstractions.Flow;

namespace BusinessLogic.Interfaces
{
  /// <summary>
  /// The card payment gateway the app is set up with: it turns cards and wallet tokens into
  /// something the backend can charge.
  /// </summary>
  public interface IPaymentProviderService
  {
    /// <summary>
    /// The provider the backend is told to charge through
    /// </summary>
    PaymentProvider PaymentProvider { get; }

    /// <summary>
    /// The kinds of payment this provider takes
    /// </summary>
    NorratecPaymentTypes SupportedPaymentTypes { get; }

    /// <summary>
    /// Builds the payment for a wallet (Apple Pay / Google Pay) token
    /// </summary>
    Task<Result<ExecutePaymentModel, Error>> ConvertPaymentInfoToExecutePaymentModelAsync(PlatformPaymentPurchaseRequest paymentRequestModel, PlatformPaymentToken token);

    /// <summary>
    /// Exchanges the card details for the gateway's card token
    /// </summary>
    /// <param name="locationNo">(Optional) Location whose gateway settings apply</param>
    Task<Result<string, Error>> TokenizeCardAsync(NorratecCardModel cardModel, CancellationToken cancellationToken, int? locationNo = null);
  }
}
