using System;
using System.Threading;
using System.Threading.Tasks;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.Models;
using NORRATEC.Interfaces.Models.PlatformPay;

namespace BusinessLogic.Interfaces
{
  /// <summary>
  /// Order payments and wallet top-ups; each payment reports success only once the backend has
  /// confirmed the transaction.
  /// </summary>
  public interface IPaymentBusinessLogic
  {
    /// <summary>
    /// The kinds of payment the configured provider takes
    /// </summary>
    NorratecPaymentTypes SupportedPaymentTypes { get; }

    /// <summary>
    /// Pays an order with the device wallet (Apple Pay / Google Pay)
    /// </summary>
    /// <param name="transactionIdObtainedAction">Told the transaction id as soon as the backend gives it</param>
    Task<PaymentResult> PayByPlatformPayAsync(PlatformPaymentPurchaseRequest paymentRequestModel, Action<Guid> transactionIdObtainedAction = null);

    /// <summary>
    /// Pays an order with a saved or a newly tokenized card
    /// </summary>
    /// <param name="transactionIdObtainedAction">Told the transaction id as soon as the backend gives it</param>
    Task<PaymentResult> PayByCardAsync(long onlineOrderId, NorratecPaymentRequestModel paymentRequestModel, Action<Guid> transactionIdObtainedAction = null);

    /// <summary>
    /// Tops up the member's account with a card
    /// </summary>
    Task<PaymentResult> TopUpWithCardAsync(NorratecCardChargeTopUpRequestModel chargeTopUpRequest);

    /// <summary>
    /// Whether the device wallet can pay
    /// </summary>
    Task<bool> CanMakePlatformPaymentAsync();

    /// <summary>
    /// Waits for the transaction's outcome; true when it was verified
    /// </summary>
    Task<bool> IsTransactionFinishedSuccessfullyAsync(Guid transactionId, CancellationToken cancellationToken = default);
  }
}
