/*
 * Polls a credit card service for a transaction's status until it leaves the null or Unknown state
 * or cancellation is requested. It then returns whether the final status is Success, logging an
 * error otherwise.
 */
using ApiService.Common.DTO;
using ApiService.Common.Extensions;
using ApiService.DTO.Enums;
using ApiService.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BusinessLogic.Services.Extensions
{
  public static class CreditCardServiceExtensions
  {
    [Obsolete("Please use the IsTransactionFinishedSuccessfullyAsync method instead")]
    public static async Task<bool> EnsureTransactionStatusIsSuccessAsync(this ICreditCardService creditCardService, Guid transactionId, IMitarelLogger logger, string failedStatusMessage = null, CancellationToken cancellationToken = default)
    {
      ServiceResult<ApiService.DTO.CreditCard.TransactionStatusResponse> transactionStatusResponse;
      PaymentTransactionStatus? transactionStatus;

      // Any status other than null or Unknown, or a cancellation request, ends polling.
      do
      {
        transactionStatusResponse = await creditCardService.GetTransactionStatusAsync(transactionId, cancellationToken);
        transactionStatusResponse.ThrowIfFailed();

        transactionStatus = transactionStatusResponse.Response.Status;

        if (!transactionStatusResponse.IsSuccess && !cancellationToken.IsCancellationRequested)
        {
          // Cancellation during this wait throws rather than ending the loop.
          await Task.Delay(300, cancellationToken);
        }
      }
      while ((transactionStatus == null || transactionStatus == PaymentTransactionStatus.Unknown) && !cancellationToken.IsCancellationRequested);

      // An Unknown status at cancel time becomes Failed and yields false, while a Success seen
      // just as cancellation arrives still returns true.
      if (cancellationToken.IsCancellationRequested && transactionStatus != PaymentTransactionStatus.Success)
      {
        transactionStatus = PaymentTransactionStatus.Failed;
      }

      if (transactionStatus != PaymentTransactionStatus.Success)
      {
        // Logs the raw Response.Status, not the forced Failed value.
        logger.Error(new Exception($"{failedStatusMessage ?? $"Payment status for transaction {transactionId}:"} {transactionStatusResponse.Response.Status}"));
        return false;
      }

      return true;
    }
  }
}
