/*
 * Maps a card top-up request onto an ExecutePaymentModel for the given provider and asks that the
 * order be marked validated once the payment succeeds.
 */
using ApiService.DTO.CreditCard;
using ApiService.DTO.Enums;
using BusinessLogic.Interfaces.Extensions;
using BusinessLogic.Interfaces.Models;

namespace BusinessLogic.Services.Extensions;

public static class NorratecCardChargeTopUpRequestModelExtensions
{
  public static ExecutePaymentModel ToDto(this NorratecCardChargeTopUpRequestModel topUpRequestModel, PaymentProvider paymentProvider)
  {
    var executePaymentModel = new ExecutePaymentModel
    {
      Amount = topUpRequestModel.Amount,
      BillingAddress = topUpRequestModel.BillingAddress?.ToDto(),
      PaymentAccountId = topUpRequestModel.PaymentAccountId,
      Token = topUpRequestModel.Token,
      SetOrderAsValidatedOnSuccess = true,
      PaymentProvider = paymentProvider
    };

    return executePaymentModel;
  }
}
