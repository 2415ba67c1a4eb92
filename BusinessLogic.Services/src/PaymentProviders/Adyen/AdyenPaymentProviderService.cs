/*
 * Handles Adyen card payments made with a platform pay token. The token and purchase request
 * become a Norratec payment request. That request becomes an ExecutePaymentModel tagged with the
 * Adyen provider and flagged to validate the order on success. No tokenization call is made on
 * this path, and direct card tokenization throws.
 */
using ApiService.Common.DTO;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.DTO.CreditCard;
using ApiService.DTO.Enums;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.Extensions;
using BusinessLogic.Interfaces.Models;
using NORRATEC.Interfaces.Models.PlatformPay;
using MITAREL.Agnostics.Abstractions.Flow;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace BusinessLogic.Services.PaymentProviders.Adyen;

public class AdyenPaymentProviderService : BaseService, IPaymentProviderService
{
  /// <inheritdoc />
  public PaymentProvider PaymentProvider { get; } = PaymentProvider.Adyen;

  /// <inheritdoc />
  public NorratecPaymentTypes SupportedPaymentTypes { get; } = NorratecPaymentTypes.Card;

  public AdyenPaymentProviderService(IMitarelLogger logger, IMitarelInternetConnectionHelper internetConnectionHelper, IRequestHandler requestHandler) : base(logger, internetConnectionHelper, requestHandler)
  {
  }

  /// <inheritdoc />
  public async Task<Result<ExecutePaymentModel, Error>> ConvertPaymentInfoToExecutePaymentModelAsync(PlatformPaymentPurchaseRequest paymentRequestModel, PlatformPaymentToken token)
  {
    var norratecPaymentRequest = token.ToNorratecPaymentRequestModel(paymentRequestModel);
    var executePaymentModel = await InternalCreatePlatformPayExecutePaymentRequestAsync(norratecPaymentRequest);

    return executePaymentModel;
  }

  /// <inheritdoc />
  public Task<Result<string, Error>> TokenizeCardAsync(NorratecCardModel cardModel, CancellationToken cancellationToken, int? locationNo = null)
  {
    // Throws rather than returning an Error result, so a caller reaching this provider for card
    // tokenization gets an exception.
    throw new NotImplementedException("Card tokenization is not supported by the selected payment provider");
  }

  private async Task<Result<ExecutePaymentModel, Error>> InternalCreatePlatformPayExecutePaymentRequestAsync(NorratecPaymentRequestModel norratecPaymentRequest)
  {
    var adyenExecutePaymentModel = norratecPaymentRequest.ToDtoExecutePaymentModel();
    // The token data is carried over as converted; unlike the CardConnect service, nothing is sent
    // to the gateway before the model is built.
    adyenExecutePaymentModel.SetOrderAsValidatedOnSuccess = true;
    adyenExecutePaymentModel.PaymentProvider = PaymentProvider;

    // Task.FromResult only wraps the ready model to fit the async signature; the awaited model
    // converts implicitly to a successful Result.
    return await Task.FromResult(adyenExecutePaymentModel);
  }
}
