/*
 * Handles card, mobile-wallet, account top-up and points payments for online orders, then waits
 * for the backend to report a final result. Most public entry points hand an Internal method and a
 * fallback value to SecureRunAsync from the base class. The Internal methods check their input
 * against the current provider requirements, build the request DTO and call the card, account or
 * order service. When a transaction id comes back, they poll its status every 300 ms until it
 * leaves Pending. The points flows pick an endpoint by comparing the API version in ApiInfoSubject
 * with fixed version thresholds.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.Extensions;
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Services.Extensions;
using BusinessLogic.Services.Subjects;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.DTO.AccountProvider;
using ApiService.DTO.CreditCard;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using ApiService.Interfaces;
using ApiService.Services.Subjects;
using MITAREL.Agnostics.Abstractions;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Flow;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Interfaces.Models.PlatformPay;

namespace BusinessLogic.Services
{
    /// <summary>
    /// The requirement flags in PaymentProviderRequirementsSubject and the API version in
    /// ApiInfoSubject are read through .Value on every call and never cached. A change to either
    /// subject applies to the next payment.
    /// </summary>
    public class PaymentBusinessLogic : BaseService, IPaymentBusinessLogic
    {
        private readonly IPlatformPayService _platformPayService;
        private readonly IPaymentProviderService _paymentProviderService;
        private readonly ICreditCardService _creditCardService;
        private readonly PaymentProviderRequirementsSubject _paymentProviderRequirementsSubject;
        private readonly IAccountProviderService _accountProviderService;
        private readonly ApiInfoSubject _apiInfoSubject;
        private readonly IOnlineOrderService _onlineOrderService;

        /// <summary>
        /// This is forwarded to the payment provider service each time it is read, so it follows
        /// whatever that service reports.
        /// </summary>
        public NorratecPaymentTypes SupportedPaymentTypes => _paymentProviderService.SupportedPaymentTypes;
        /// <summary>
        /// Points redemption and pay-by-points use the order-based endpoints only from this version
        /// up. For example, 23.10.3 takes the new path and 23.10.2 takes the older handling.
        /// </summary>
        private static readonly ApiVersion PayByPointsByOrderApiVersion = new(23, 10, 3);

        /// <summary>
        /// The logger, connection helper and request handler go only to BaseService. The other
        /// dependencies are kept for the payment flows.
        /// </summary>
        public PaymentBusinessLogic(IPlatformPayService platformPayService,
            IPaymentProviderService paymentProviderService,
            ICreditCardService creditCardService,
            PaymentProviderRequirementsSubject paymentProviderRequirementsSubject,
            IAccountProviderService accountProviderService,
            IMitarelLogger logger,
            IRequestHandler requestHandler,
            IMitarelInternetConnectionHelper internetConnectionHelper,
            ApiInfoSubject apiInfoSubject,
            IOnlineOrderService onlineOrderService)
            : base(logger, internetConnectionHelper, requestHandler)
        {
            _platformPayService = platformPayService;
            _paymentProviderService = paymentProviderService;
            _creditCardService = creditCardService;
            _paymentProviderRequirementsSubject = paymentProviderRequirementsSubject;
            _accountProviderService = accountProviderService;
            _apiInfoSubject = apiInfoSubject;
            _onlineOrderService = onlineOrderService;
        }

        /// <summary>
        /// The second argument, null, is the fallback given to SecureRunAsync, so callers should
        /// allow for a null PaymentResult.
        /// </summary>
        public async Task<PaymentResult> PayByPlatformPayAsync(PlatformPaymentPurchaseRequest paymentRequestModel, Action<Guid> transactionIdObtainedAction = null)
        {
            return await SecureRunAsync(async () => await PayAndWaitForResultAsync(paymentRequestModel, transactionIdObtainedAction), null);
        }

        /// <summary>
        /// The order id is passed separately from the request model and goes straight to the card
        /// service's PayAsync.
        /// </summary>
        public async Task<PaymentResult> PayByCardAsync(long onlineOrderId, NorratecPaymentRequestModel paymentRequestModel, Action<Guid> transactionIdObtainedAction = null)
        {
            return await SecureRunAsync(async () => await InternalPayByCardAsync(onlineOrderId, paymentRequestModel, transactionIdObtainedAction), null);
        }

        /// <summary>
        /// Top-ups are not tied to an order, so this path needs no order id.
        /// </summary>
        public async Task<PaymentResult> TopUpWithPlatformPayAsync(PlatformPaymentChargeTopUpRequest chargeTopUpPaymentChargeRequest)
        {
            return await SecureRunAsync(async () => await InternalTopUpWithPlatformPayAsync(chargeTopUpPaymentChargeRequest), null);
        }

        public async Task<PaymentResult> TopUpWithCardAsync(NorratecCardChargeTopUpRequestModel chargeTopUpRequest)
        {
            return await SecureRunAsync(async () => await InternalTopUpWithCardAsync(chargeTopUpRequest), null);
        }

        /// <summary>
        /// Uses false as the fallback, so any failure inside the check reads as "cannot pay".
        /// </summary>
        public async Task<bool> CanMakePlatformPaymentAsync()
        {
            return await SecureRunAsync(async () => await _platformPayService.CanMakePaymentAsync(), false);
        }

        /// <summary>
        /// Public wrapper around the status poll. The payment and top-up flows call this rather
        /// than the Internal method, so a failure while polling gives false.
        /// </summary>
        public async Task<bool> IsTransactionFinishedSuccessfullyAsync(Guid transactionId, CancellationToken cancellationToken = default)
        {
            return await SecureRunAsync(async () => await InternalIsTransactionFinishedSuccessfullyAsync(transactionId, cancellationToken), false);
        }

        /// <summary>
        /// The fallback here is default(Result&lt;bool, Error&gt;), not an Error value.
        /// </summary>
        public async Task<Result<bool, Error>> IsOrderTransactionFinishedSuccessfullyAsync(Guid accessToken, CancellationToken cancellationToken = default)
        {
            return await SecureRunAsync(async () => await InternalIsOrderTransactionFinishedSuccessfullyAsync(accessToken, cancellationToken), default(Result<bool, Error>));
        }

        /// <summary>
        /// Gives null both when the service call fails and when the wrapper falls back.
        /// </summary>
        public async Task<CalculatePointsRedmeptionModel> CalculatePointsRedemptionAsync(OnlineOrderBusinessModel order, decimal pointsValue)
        {
            return await SecureRunAsync(async () => await InternalCalculatePointsRedemptionAsync(order, pointsValue), null);
        }

        public async Task<Result<bool, Error>> PayByPointsAsync(OnlineOrderBusinessModel order)
        {
            return await SecureRunAsync(async () => await InternalPayByPointsAsync(order), null);
        }

        /// <summary>
        /// Unlike the other public methods, this one is not wrapped itself. Its argument exceptions
        /// reach a direct caller but are handled by SecureRunAsync when called through
        /// PayByPlatformPayAsync.
        /// </summary>
        public async Task<PaymentResult> PayAndWaitForResultAsync(PlatformPaymentPurchaseRequest paymentRequestModel, Action<Guid> transactionIdObtainedAction)
        {
            // The order id is optional on the request type but required here, because its Value is
            // passed to PayAsync below.
            if (paymentRequestModel.OnlineOrderId == null)
                throw new ArgumentNullException(nameof(paymentRequestModel.OnlineOrderId));

            // A total of 0 or less throws before any wallet or provider call is made.
            if (paymentRequestModel.Total <= 0)
                throw new ArgumentOutOfRangeException(nameof(paymentRequestModel), "The Total value must be greater than 0");

            var platformPaymentToken = await _platformPayService.GetPlatformPaymentTokenAsync(paymentRequestModel);
            // A token holding neither wallet token means no usable wallet payment. The flow ends
            // with a false result and no provider or card call.
            if (platformPaymentToken.ApplePayToken == null && platformPaymentToken.GooglePayToken == null)
                return new PaymentResult(false);

            // The provider service turns the request and wallet token into its execute-payment
            // model. A failed conversion ends the flow without charging.
            var resultToExecutePaymentModel = await _paymentProviderService.ConvertPaymentInfoToExecutePaymentModelAsync(paymentRequestModel, platformPaymentToken);
            if (resultToExecutePaymentModel.IsFailure)
                return new PaymentResult(false);

            var paymentResult = await _creditCardService.PayAsync(paymentRequestModel.OnlineOrderId.Value,
                resultToExecutePaymentModel.Data);

            if (!paymentResult.IsSuccess)
                return new PaymentResult(false);

            // The caller gets the transaction id before polling starts, so it can track the
            // payment while this method waits.
            transactionIdObtainedAction?.Invoke(paymentResult.Response.TransactionId);

            // This calls the public wrapper, so its fallback of false applies while polling. The
            // payment result is true only if the transaction ends as Success.
            var transactionStatusResult = await IsTransactionFinishedSuccessfullyAsync(paymentResult.Response.TransactionId);

            return new PaymentResult(transactionStatusResult);
        }

        private async Task<PaymentResult> InternalTopUpWithPlatformPayAsync(PlatformPaymentChargeTopUpRequest chargeTopUpPaymentChargeRequest)
        {
            // The same positive-total rule as the purchase path, checked before a wallet token is
            // requested.
            if (chargeTopUpPaymentChargeRequest.Total <= 0)
                throw new ArgumentOutOfRangeException(nameof(chargeTopUpPaymentChargeRequest), "The Total value must be greater than 0");

            // Only the total is carried into the purchase request, so no order id is set for a
            // top-up.
            var purchaseRequest = new PlatformPaymentPurchaseRequest(chargeTopUpPaymentChargeRequest.Total);
            var platformPaymentToken = await _platformPayService.GetPlatformPaymentTokenAsync(purchaseRequest);

            var resultToExecutePaymentModel = await _paymentProviderService.ConvertPaymentInfoToExecutePaymentModelAsync(purchaseRequest, platformPaymentToken);
            if (resultToExecutePaymentModel.IsFailure)
                return new PaymentResult(false);

            // The top-up provider type is converted to its DTO form and paired with the provider's
            // execute model.
            var topUpResult = await InternalTopUpAndWaitForTransactionResultAsync(
                new CreditCardAccountTopUpBusinessModel(chargeTopUpPaymentChargeRequest.ProviderType.ToDto(), resultToExecutePaymentModel.Data));

            return new PaymentResult(topUpResult);
        }

        private async Task<PaymentResult> InternalTopUpWithCardAsync(NorratecCardChargeTopUpRequestModel topUpRequest)
        {
            if (topUpRequest.Amount <= 0)
                throw new ArgumentOutOfRangeException(nameof(topUpRequest), "The Amount value must be greater than 0");

            // Enforced only when the current provider requirements ask for a security code; an
            // empty string counts as missing.
            if (_paymentProviderRequirementsSubject.Value.IsSecureCodeOnPayRequired && string.IsNullOrEmpty(topUpRequest.SecurityCode))
                throw new ArgumentException("SecurityCode is required");

            // The billing address is required only when the flag is set and a token is present.
            // For example, flag true, Token "abc" and BillingAddress null throws. With an empty
            // Token the address is not checked.
            if (_paymentProviderRequirementsSubject.Value.IsBillingAddressRequired && !string.IsNullOrEmpty(topUpRequest.Token) &&
                topUpRequest.BillingAddress == null)
                throw new ArgumentNullException(nameof(topUpRequest.BillingAddress));

            // The request is converted using the payment provider current at call time.
            var executePaymentModelDto = topUpRequest.ToDto(_paymentProviderService.PaymentProvider);
            var accountTopUpBusinessModel = new CreditCardAccountTopUpBusinessModel(topUpRequest.Provider.ToDto(), executePaymentModelDto);
            var topUpResult = await InternalTopUpAndWaitForTransactionResultAsync(accountTopUpBusinessModel);

            return new PaymentResult(topUpResult);
        }

        private async Task<PaymentResult> InternalPayByCardAsync(long onlineOrderId, NorratecPaymentRequestModel paymentRequestModel, Action<Guid> transactionIdObtainedAction)
        {
            // Both the request and the current requirements object are guarded before the flag
            // checks below read them.
            paymentRequestModel.Guard();
            _paymentProviderRequirementsSubject.Value.Guard();

            if (_paymentProviderRequirementsSubject.Value.IsSecureCodeOnPayRequired && string.IsNullOrEmpty(paymentRequestModel.SecurityCode))
                throw new ArgumentException("SecurityCode is required");

            if (_paymentProviderRequirementsSubject.Value.IsBillingAddressRequired && !string.IsNullOrEmpty(paymentRequestModel.Token) &&
                paymentRequestModel.BillingAddress == null)
                throw new ArgumentNullException(nameof(paymentRequestModel.BillingAddress));

            var executePaymentModel = paymentRequestModel.ToDtoExecutePaymentModel();
            executePaymentModel.SetOrderAsValidatedOnSuccess = true;

            // The provider is assigned after conversion, so the model always carries the provider
            // current at call time.
            executePaymentModel.PaymentProvider = _paymentProviderService.PaymentProvider;
            var paymentResult = await _creditCardService.PayAsync(onlineOrderId, executePaymentModel);

            if (!paymentResult.IsSuccess)
                return new PaymentResult(false);

            // Invoked only after a successful PayAsync, with the id the poll below uses.
            transactionIdObtainedAction?.Invoke(paymentResult.Response.TransactionId);

            var transactionStatusResult = await IsTransactionFinishedSuccessfullyAsync(paymentResult.Response.TransactionId);

            return new PaymentResult(transactionStatusResult);
        }

        private async Task<bool> InternalIsTransactionFinishedSuccessfullyAsync(Guid transactionId, CancellationToken cancellationToken = default)
        {
            // Polls every 300 ms for as long as the status stays Pending. A failed status call
            // or a cancellation returns false straight away. Any other status ends the loop, and
            // only Success counts as success.
            PaymentTransactionStatus? transactionStatus;
            do
            {
                // The token is passed to the status call, and cancellation is checked again after
                // it returns. A request cancelled during the call still gives false.
                var statusResult = await _creditCardService.GetTransactionStatusAsync(transactionId, cancellationToken);
                if (!statusResult.IsSuccess || cancellationToken.IsCancellationRequested)
                    return false;

                transactionStatus = statusResult.Response.Status;

                // The delay happens only while Pending, so a final status returns without waiting.
                if (transactionStatus == PaymentTransactionStatus.Pending)
                    await AsyncStatics.DelayAsync(300, cancellationToken);

            } while (transactionStatus == PaymentTransactionStatus.Pending && !cancellationToken.IsCancellationRequested);

            // A null status also ends the loop, because it is not Pending, and gives false.
            return transactionStatus == PaymentTransactionStatus.Success;
        }

        private async Task<Result<bool, Error>> InternalIsOrderTransactionFinishedSuccessfullyAsync(Guid accessToken, CancellationToken cancellationToken = default)
        {
            var minApiVersion = new ApiVersion(23, 4, 2);
            // Below 23.4.2 the transaction history cannot be used, so an Error result is returned
            // instead of polling.
            if (_apiInfoSubject.Value.ApiVersion < minApiVersion)
                return new Error($"{nameof(IsOrderTransactionFinishedSuccessfullyAsync)} is available from api version 23.4.2");

            PaymentTransactionStatus? transactionStatus;
            do
            {
                var historyResult = await _onlineOrderService.GetTransactionHistoryAsync(accessToken, cancellationToken);
                // A failed history call or a cancellation is reported as a plain false, not as an
                // Error.
                if (!historyResult.IsSuccess || cancellationToken.IsCancellationRequested)
                    return false;

                // 3.11. Check if all order transaction are verified by backend
                if (historyResult.Response.OnlineOrderPayByPointsTransactions.All(payByPoints => payByPoints.OrderTransactionStatus == OrderTransactionStatus.Success))
                    return true;

                // 3.15 Stop checking if any pay by points if not verified
                if (historyResult.Response.OnlineOrderPayByPointsTransactions.Any(payByPoints => payByPoints.OrderTransactionStatus == OrderTransactionStatus.Failed))
                    return false;

                // This marker only keeps the loop running. The loop exits only through the returns
                // above or by cancellation.
                transactionStatus = PaymentTransactionStatus.Pending;
                await AsyncStatics.DelayAsync(300, cancellationToken);

            } while (transactionStatus == PaymentTransactionStatus.Pending && !cancellationToken.IsCancellationRequested);

            // This is reached only after cancellation, and the marker is never Success, so the
            // value is false.
            return new Result<bool, Error>(transactionStatus == PaymentTransactionStatus.Success);
        }

        /// <summary>
        /// Top-up and status check share this method. A failed top-up call returns false without
        /// polling.
        /// </summary>
        private async Task<bool> InternalTopUpAndWaitForTransactionResultAsync(CreditCardAccountTopUpBusinessModel creditCardAccountTopUpBusinessModel)
        {
            var topUpResult = await _accountProviderService.TopUpWithCreditCardAsync(creditCardAccountTopUpBusinessModel);
            if (!topUpResult.IsSuccess)
                return false;

            // Goes through the public wrapper, so a failure while polling gives false, not an
            // exception.
            return await IsTransactionFinishedSuccessfullyAsync(topUpResult.Response.TransactionId);
        }

        private async Task<CalculatePointsRedmeptionModel> InternalCalculatePointsRedemptionAsync(OnlineOrderBusinessModel order, decimal pointsValue)
        {
            // From 23.10.3 the order service calculates the redemption from the given points
            // value. Older APIs fall back to a points redemption request.
            if (_apiInfoSubject.Value.ApiVersion >= PayByPointsByOrderApiVersion)
            {
                var result = await _onlineOrderService.CalculatePointsRedemptionAsync(new CalculatePointsRedemptionCommand()
                {
                    Order = order,
                    GivenPointsValue = pointsValue
                });
                return result.IsSuccess ? result.Response : null;
            }

            // The older API is asked to apply the redemption by value for the whole order.
            var requestPointsRedemptionResult = await _onlineOrderService.RequestPointsRedemptionAsync(
                new RequestPointsRedemptionRequest(order, RequestedPointsPaymentType.ApplyByValue));
            if (requestPointsRedemptionResult.IsSuccess)
            {
                // The amount the points will cover becomes the conversion result, and the points
                // cost becomes the maximum permissible value.
                return new CalculatePointsRedmeptionModel()
                {
                    ConversionResult = requestPointsRedemptionResult.Response.PointsRedemptionRequest.OrderAmountToBePaidByPoints,
                    MaximumPermissibleValue = requestPointsRedemptionResult.Response.PointsCalculationResult.PointsCost
                };
            }

            return null;
        }

        private async Task<Result<bool, Error>> InternalPayByPointsAsync(OnlineOrderBusinessModel order)
        {
            // There are three version bands. Up to 23.4.0 the old endpoint is called with the
            // order id. For example, 23.4.1 returns the integration Error. 23.10.3 with no
            // redemption request returns the empty-request Error.
            if (_apiInfoSubject.Value.ApiVersion <= new ApiVersion(23, 4, 0))
                return (await _onlineOrderService.PayByPointsAsync(order.Id)).IsSuccess;

            if (_apiInfoSubject.Value.ApiVersion < PayByPointsByOrderApiVersion)
                return new Error("From API version 23.04 to 23.10.03, the Pay By Points feature is integrated into POST Online Order.");

            if (_apiInfoSubject.Value.ApiVersion >= PayByPointsByOrderApiVersion && order.PointsRedemptionRequest == null)
                return new Error("From API version 23.10.03, PointsRedemptionRequest in order must be not empty");

            // The points amount comes from the redemption request already stored on the order.
            var payByPointsResult = await _onlineOrderService.PayByPointsNewAsync(order.Id, new PayByPointsCommandModel()
            {
                PointsAmount = order.PointsRedemptionRequest.OrderAmountToBePaidByPoints.Points
            });
            if (!payByPointsResult.IsSuccess)
                return false;

            // The Internal poll is called directly with no cancellation token, so it keeps polling
            // until every transaction succeeds or any one fails. Its 23.4.2 check always passes
            // here.
            var payBPointsResult = await InternalIsOrderTransactionFinishedSuccessfullyAsync(order.AccessToken);
            // An Error result and a false result both become false.
            return payBPointsResult.IsSuccess && payBPointsResult.Data;
        }
    }
}
