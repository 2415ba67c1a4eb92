/*
 * Manages a signed-in user's saved payment cards and pays online orders with the chosen method.
 * Card lists come from a local cache, owned by the payment methods manager, or from the remote
 * credit card logic when the cache is empty or a refresh is forced. Each refresh is published on a
 * shared subject that observers and the default-method lookup read. Refreshes are serialized by a
 * semaphore. Payment calls pick a path by method type and can show popups for a security code or
 * an account PIN before charging.
 */
using ApiService.Core.Abstractions;
using ApiService.Core.Authentication;
using ApiService.Core.Interfaces;
using ApiService.DTO.AccountProvider;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using ApiService.Interfaces;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Services.Subjects;
using NORRATEC.Core.Payments.Abstraction;
using NORRATEC.Extensions;
using NORRATEC.Interfaces.Models;
using NORRATEC.Interfaces.Models.PlatformPay;
using NORRATEC.Mvvm.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Services;

public class SolbeLioPaymentService : BaseService, ISolbeLioPaymentService
{
    private readonly ICreditCardBusinessLogic _creditCardBusinessLogic;
    private readonly IPaymentMethodsManager _paymentMethodsManager;
    /// <summary>
    /// Holds the most recently published card list; GetDefaultPaymentMethodAsync reads its current
    /// Value, and ObserveCards hands it out to subscribers.
    /// </summary>
    private readonly SolbeLioPaymentMethodsSubject _solbeLioPaymentMethodsSubject;
    /// <summary>
    /// Created with a count of one, so at most one InternalGetCardsAsync runs at a time per service
    /// instance and cache clear/replace steps cannot interleave.
    /// </summary>
    private readonly SemaphoreSlim _semaphoreSlim;
    private readonly IAsyncHelper _asyncHelper;
    private readonly IPopupService _popupService;
    private readonly IOnlineOrderService _onlineOrderService;
    private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly ISolbeLioAccountChargeService _solbeLioAccountChargeService;
    private readonly SolbeLioCurrentOrder _solbeLioCurrentOrder;
    /// <summary>
    /// When its current value says a secure code is required on pay, both card payment paths prompt
    /// for the security code first.
    /// </summary>
    private readonly PaymentProviderRequirementsSubject _paymentProviderRequirementsSubject;
    private readonly IPaymentBusinessLogic _paymentBusinessLogic;
    private readonly IAccountProviderService _accountProviderService;
    /// <summary>
    /// Its current value decides whether GetDefaultPaymentMethodAsync looks for a recently used
    /// saved card at all.
    /// </summary>
    private readonly DefaultPaymentMethodTypeSubject _defaultPaymentMethodTypeSubject;

    public SolbeLioPaymentService(IMitarelLogger logger, IMitarelInternetConnectionHelper internetConnectionHelper,
        IRequestHandler requestHandler, ICreditCardBusinessLogic creditCardBusinessLogic,
        IPaymentMethodsManager paymentMethodsManager, SolbeLioPaymentMethodsSubject solbeLioPaymentMethodsSubject,
        IAsyncHelper asyncHelper, IPopupService popupService, IOnlineOrderService onlineOrderService,
        ISolbeLioInstanceSettings solbeLioInstanceSettings, SolbeLioMemberSubject solbeLioMemberSubject,
        ISolbeLioAccountChargeService solbeLioAccountChargeService, SolbeLioCurrentOrder solbeLioCurrentOrder,
        PaymentProviderRequirementsSubject paymentProviderRequirementsSubject, IPaymentBusinessLogic paymentBusinessLogic,
        DefaultPaymentMethodTypeSubject defaultPaymentMethodTypeSubject, IAccountProviderService accountProviderService)
        : base(logger, internetConnectionHelper, requestHandler)
    {
        _creditCardBusinessLogic = creditCardBusinessLogic;
        _paymentMethodsManager = paymentMethodsManager;
        _solbeLioPaymentMethodsSubject = solbeLioPaymentMethodsSubject;
        _asyncHelper = asyncHelper;
        _popupService = popupService;
        _onlineOrderService = onlineOrderService;
        _solbeLioInstanceSettings = solbeLioInstanceSettings;
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _solbeLioAccountChargeService = solbeLioAccountChargeService;
        _solbeLioCurrentOrder = solbeLioCurrentOrder;
        _paymentProviderRequirementsSubject = paymentProviderRequirementsSubject;
        _paymentBusinessLogic = paymentBusinessLogic;
        _defaultPaymentMethodTypeSubject = defaultPaymentMethodTypeSubject;
        _accountProviderService = accountProviderService;
        _semaphoreSlim = new SemaphoreSlim(1, 1);
    }

    /// <summary>
    /// Only when the default type is CreditCard does it look for the cached entry flagged
    /// RecentlyUsed and match it by card id against the published list. If no card matches, or the
    /// default type is anything else, it falls back to platform pay when the device supports it,
    /// and otherwise returns null.
    /// </summary>
    public async Task<ISolbeLioPaymentMethod> GetDefaultPaymentMethodAsync()
    {
        if(_defaultPaymentMethodTypeSubject.Value?.Type == PaymentMethodType.CreditCard)
        {
            var cachedPaymentMethods = await _paymentMethodsManager.GetPaymentMethodsAsync();
            var recentPaymentData = cachedPaymentMethods.FirstOrDefault(paymentMethod => paymentMethod.RecentlyUsed);
            var recentPaymentMethod = _solbeLioPaymentMethodsSubject.Value.FirstOrDefault(card => card.Id == recentPaymentData.CardId);
            if(recentPaymentMethod is not null)
            {
                return recentPaymentMethod;
            }
        }

        // For example, with no default type set and platform pay available, the result is a new
        // SolbeLioPlatformPay; with neither, it is null.
        return await CanMakePlatformPaymentAsync() ? new SolbeLioPlatformPay() : null;
    }

    /// <summary>
    /// The tokenized card is returned to the caller only and is not added to the local cache,
    /// unlike AddCardAsync.
    /// </summary>
    public Task<SolbeLioTemporaryCreditCard> TokenizeTemporaryCardAsync(NorratecCardModel cardModel, CancellationToken cancellationToken)
    {
        return SecureRunAsync(() => InternalTokenizeTemporaryCardAsync(cardModel, cancellationToken), null);
    }

    public Task<SolbeLioCreditCard> AddCardAsync(NorratecCardModel cardModel, CancellationToken cancellationToken)
    {
        return SecureRunAsync(() => InternalAddCardAsync(cardModel, cancellationToken), null);
    }

    /// <summary>
    /// Starts a card refresh without awaiting it and returns the subject at once; the refreshed
    /// list reaches subscribers when InternalGetCardsAsync calls OnNext.
    /// </summary>
    public IObservable<IReadOnlyCollection<SolbeLioCreditCard>> ObserveCards(CancellationToken cancellationToken, bool forceRefresh = false)
    {
        _ = GetCardsAsync(cancellationToken, forceRefresh);
        return _solbeLioPaymentMethodsSubject;
    }

    public Task<IReadOnlyCollection<SolbeLioCreditCard>> GetCardsAsync(CancellationToken cancellationToken,
        bool forceUpdate = false)
    {
        // The empty read-only list passed here is the fallback argument given to SecureRunAsync
        // for this call.
        return SecureRunAsync(() => InternalGetCardsAsync(cancellationToken, forceUpdate),
            Enumerable.Empty<SolbeLioCreditCard>().ToReadOnlyList());
    }

    public async Task<bool> RemoveCardAsync(SolbeLioCreditCard card, CancellationToken cancellationToken)
    {
        return await SecureRunAsync(() => InternalRemoveCardAsync(card, cancellationToken), false);
    }

    /// <summary>
    /// Returns true without charging anything when nothing is left to pay, treating a null
    /// TotalLeftToPay as zero. Any exception is logged and turns into false, including the
    /// unsupported-type exception from the switch.
    /// </summary>
    public async Task<bool> PayForOrderAsync(IEnumerable<INorratecCartItem> cartItems, OnlineOrderBusinessModel onlineOrder, ISolbeLioPaymentMethod paymentMethod, Action<Guid> transactionIdObtainedAction = null)
    {
        try
        {
            // Because of this early return, TotalLeftToPay is non-null in every branch below,
            // which the .Value reads rely on.
            if ((onlineOrder.TotalLeftToPay ?? 0) == 0)
            {
                return true;
            }

            PaymentResult result;
            switch (paymentMethod.Type)
            {
                // Saved cards need a member. For example, a CreditCard payment with no member
                // falls through to default, throws, is logged, and the method returns false.
                case PaymentMethodType.CreditCard when _solbeLioMemberSubject.Value is not null:
                    result = await PayByCreditCardAsync((SolbeLioCreditCard)paymentMethod, onlineOrder, transactionIdObtainedAction);
                    break;
                case PaymentMethodType.TemporaryCard:
                    result = await PayByTemporaryCardAsync((SolbeLioTemporaryCreditCard)paymentMethod, onlineOrder, transactionIdObtainedAction);
                    break;
                case PaymentMethodType.PlatformPay:
                    // Sends one item per cart entry with its name and total price, plus the amount
                    // left, discount and tip. Tax is sent only when the instance setting asks
                    // platform pay to display it, otherwise null.
                    result = await _paymentBusinessLogic.PayByPlatformPayAsync(new PlatformPaymentPurchaseRequest(onlineOrder.Id, 
                        cartItems.Select(cartItem => new PlatformPaymentItem(cartItem.Name, cartItem.TotalPrice)), 
                        onlineOrder.TotalLeftToPay.Value, onlineOrder.TryGetDiscountAmount(), onlineOrder.Tip?.Amount, 
                        _solbeLioInstanceSettings.DisplayTaxForPlatformPay ? onlineOrder.GetTax() : null), transactionIdObtainedAction);
                    break;
                // Account charge needs both the instance setting and a member; otherwise this case
                // is skipped and the default branch rejects the type.
                case PaymentMethodType.AccountCharge when _solbeLioInstanceSettings.IsAccountChargeEnabled && _solbeLioMemberSubject.Value is not null:
                    result = await AccountChargePayAsync();
                    break;
                case PaymentMethodType.BankTransfer:
                case PaymentMethodType.PayPal:
                    result = await MockPaymentAsync();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(paymentMethod.Type), $"{paymentMethod.Type} is not supported.");
            }
            
            return result.IsSuccess;
        }
        catch (Exception exception)
        {
            _logger.Error(exception);
        }

        return false;
    }

    private async Task<PaymentResult> PayByCreditCardAsync(SolbeLioCreditCard paymentMethod, OnlineOrderBusinessModel onlineOrder, Action<Guid> transactionIdObtainedAction = null)
    {
        ConfirmSecurityCodeResultModel resultModel = default;
        // The card is flagged as recently used before the charge is attempted, so it becomes the
        // default candidate even if the payment then fails.
        await _paymentMethodsManager.SetPaymentMethodToRecentlyUsedAsync(paymentMethod.Id);

        if (_paymentProviderRequirementsSubject.Value?.IsSecureCodeOnPayRequired == true)
        {
            resultModel = await _popupService.ShowPopupAsync<ConfirmSecurityCodePopupViewModel, ConfirmSecurityCodeNavigationModel, ConfirmSecurityCodeResultModel>(
                new ConfirmSecurityCodeNavigationModel(paymentMethod.DisplayName, paymentMethod.CardType));
        }

        // The security code is the one entered in the popup, or an empty string when none was
        // required.
        return await _paymentBusinessLogic.PayByCardAsync(onlineOrder.Id, paymentMethod.ToPaymentRequest(onlineOrder.TotalLeftToPay.Value, 
            resultModel.SecurityCode ?? string.Empty), transactionIdObtainedAction);
    }

    /// <summary>
    /// Same flow as saved-card payment, except nothing is marked recently used, because a temporary
    /// card is not in the local cache.
    /// </summary>
    private async Task<PaymentResult> PayByTemporaryCardAsync(SolbeLioTemporaryCreditCard paymentMethod, OnlineOrderBusinessModel onlineOrder, Action<Guid> transactionIdObtainedAction = null)
    {
        ConfirmSecurityCodeResultModel resultModel = default;
        if(_paymentProviderRequirementsSubject.Value?.IsSecureCodeOnPayRequired == true)
        {
            resultModel = await _popupService.ShowPopupAsync<ConfirmSecurityCodePopupViewModel, ConfirmSecurityCodeNavigationModel, ConfirmSecurityCodeResultModel>(
                new ConfirmSecurityCodeNavigationModel(paymentMethod.DisplayName, paymentMethod.CardType));
        }

        return await _paymentBusinessLogic.PayByCardAsync(onlineOrder.Id, paymentMethod.ToPaymentRequest(onlineOrder.TotalLeftToPay.Value,
            resultModel.SecurityCode ?? string.Empty), transactionIdObtainedAction);
    }

    /// <summary>
    /// Not wrapped in SecureRunAsync, so failures from the order service propagate to the caller
    /// instead of being logged here.
    /// </summary>
    public async Task<bool> PayByPointsAsync(OnlineOrderBusinessModel onlineOrder)
    {
        var responseResult = await _onlineOrderService.PayByPointsAsync(onlineOrder.Id);
        return responseResult.IsSuccess;
    }

    public Task<OnlineOrderBusinessModel> RequestPointsRedemptionAsync(RequestPointsRedemptionRequest request)
    {
        return SecureRunAsync(() => InternalRequestPointsRedemptionAsync(request), null);
    }

    public Task<bool> PayByJalriLorAsync(long orderId, AccountChargeRequest accountChargeRequest)
    {
        return SecureRunAsync(() => InternalPayByJalriLorAsync(orderId, accountChargeRequest), false);
    }

    public async Task<bool> CanMakePlatformPaymentAsync()
    {
        return await _paymentBusinessLogic.CanMakePlatformPaymentAsync();
    }

    /// <summary>
    /// Builds the optional methods in a fixed order: bank transfer, platform pay, account charge,
    /// then PayPal, each added only when its setting or check allows it. The list is empty when
    /// none apply.
    /// </summary>
    public async Task<IReadOnlyList<SolbeLioPaymentMethodDesignModel>> GetAdditionalPaymentsAsync()
    {
        List<SolbeLioPaymentMethodDesignModel> paymentMethods = [];
        if (_solbeLioInstanceSettings.IsBankTransferEnabled)
        {
            paymentMethods.Add(new SolbeLioPaymentMethodDesignModel(new SolbeLioBankTransfer(), int.MaxValue));
        }
        if (await _paymentBusinessLogic.CanMakePlatformPaymentAsync())
        {
            paymentMethods.Add(new SolbeLioPaymentMethodDesignModel(new SolbeLioPlatformPay(), int.MaxValue));
        }
        if (_solbeLioInstanceSettings.IsAccountChargeEnabled && _solbeLioMemberSubject.Value.IsMemberLogged())
        {
            paymentMethods.Add(new SolbeLioPaymentMethodDesignModel(new SolbeLioAccountCharge(), int.MaxValue));
        }
        if (_solbeLioInstanceSettings.IsPayPalEnabled)
        {
            paymentMethods.Add(new SolbeLioPaymentMethodDesignModel(new SolbeLioPayPal(), int.MaxValue));
        }

        return paymentMethods;
    }

    private async Task<OnlineOrderBusinessModel> InternalRequestPointsRedemptionAsync(RequestPointsRedemptionRequest request)
    {
        var result = await _onlineOrderService.RequestPointsRedemptionAsync(request);
        return result.Response;
    }

    private async Task<bool> InternalPayByJalriLorAsync(long orderId, AccountChargeRequest accountChargeRequest)
    {
        var result = await _accountProviderService.ChargeAccountBalanceAsync(orderId, accountChargeRequest);
        // Only a Success transaction counts as paid; any other status returns false.
        return result.Response.Status == PaymentTransactionStatus.Success;
    }

    private static async Task<PaymentResult> MockPaymentAsync()
    {
        await Task.Delay(TimeSpan.FromSeconds(2));
        return new PaymentResult(true);
    }

    /// <summary>
    /// If no PIN is set, the user is first asked to set one. The check is repeated afterwards
    /// because the user may dismiss that popup without setting a PIN, which ends in a failed
    /// result.
    /// </summary>
    private async Task<PaymentResult> AccountChargePayAsync()
    {
        if (!_solbeLioAccountChargeService.IsPinSet)
        {
            await _popupService.ShowPopupAsync<AccountChargeSetPinViewModel>();
        }

        if (!_solbeLioAccountChargeService.IsPinSet)
        {
            return new PaymentResult(false);
        }

        // A PIN entry that does not report success fails the payment without charging anything.
        var accountChargePinResult = await _popupService.ShowPopupAsync<AccountChargePinViewModel, AccountChargePinResultModel>();
        if (!accountChargePinResult.IsSuccess)
        {
            return new PaymentResult(false);
        }

        await Task.Delay(1500);
        return new PaymentResult(true);
    }

    private async Task<SolbeLioTemporaryCreditCard> InternalTokenizeTemporaryCardAsync(NorratecCardModel cardModel, CancellationToken cancellationToken)
    {
        // The current order's location number is passed along, or null when no location is
        // selected.
        var tokenizeResult = await _creditCardBusinessLogic.TokenizeCardAsync(cardModel, _solbeLioCurrentOrder.Location?.LocationNo, cancellationToken);
        if (tokenizeResult.IsFailure)
        {
            return null;
        }

        return new SolbeLioTemporaryCreditCard(cardModel, tokenizeResult.Data);
    }

    private async Task<SolbeLioCreditCard> InternalAddCardAsync(NorratecCardModel cardModel, CancellationToken cancellationToken)
    {
        // The card is registered remotely first; only on success is it stored in the local cache.
        var addCardResult = await _creditCardBusinessLogic.AddCreditCardAsync(cardModel, _solbeLioCurrentOrder.Location?.LocationNo, cancellationToken);
        if (addCardResult.IsFailure)
        {
            return null;
        }

        // The expiration date comes from the entered card model rather than the remote result, and
        // the card type enum is stored as its integer value.
        var paymentData = new PaymentData(addCardResult.Data.Id, addCardResult.Data.DisplayName, (int)addCardResult.Data.CardType, cardModel.ExpirationDate);
        await _paymentMethodsManager.AddPaymentMethodAsync(paymentData);
        // A background refresh republishes the card list without delaying the return of the new
        // card.
        _asyncHelper.FireTaskAndForget(() => GetCardsAsync(cancellationToken));
        return new SolbeLioCreditCard(paymentData);
    }

    private async Task<IReadOnlyCollection<SolbeLioCreditCard>> InternalGetCardsAsync(CancellationToken cancellationToken, bool forceUpdate)
    {
        // Waiting honours the token, so a cancelled caller throws before the lock is taken. That
        // is why the wait sits outside the try and Release is not reached.
        await _semaphoreSlim.WaitAsync(cancellationToken);
        try
        {
            var solbeLioCreditCards = new List<SolbeLioCreditCard>();
            // The cache is read before any clearing so its RecentlyUsed flags can still be carried
            // over onto remotely fetched cards below; a null cache is treated as empty.
            var cachedPaymentMethods = await _paymentMethodsManager.GetPaymentMethodsAsync() ?? [];
            // A forced update clears the cache and leaves the working list empty, which always
            // triggers the remote fetch below.
            if (forceUpdate)
            {
                _paymentMethodsManager.ClearPaymentMethods();
            }
            else
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return solbeLioCreditCards;
                }

                // For example, two cached entries with forceUpdate false produce two cards and no
                // network call.
                solbeLioCreditCards = cachedPaymentMethods.ToList().ConvertAll(paymentMethod => new SolbeLioCreditCard(paymentMethod));
            }

            // The remote fetch runs for a forced update or an empty cache. If it fails, the empty
            // list is still published and returned.
            if (!solbeLioCreditCards.Any())
            {
                var getCreditCardsResult = await _creditCardBusinessLogic.GetCreditCardsAsync(cancellationToken);
                // A cancellation noticed after the fetch returns without touching the cache or
                // publishing to the subject.
                if (cancellationToken.IsCancellationRequested)
                {
                    return solbeLioCreditCards;
                }

                if (getCreditCardsResult.IsSuccess)
                {
                    // Replaces the whole cache with the remote cards, keeping each card's previous
                    // recently-used flag by matching card ids.
                    await _paymentMethodsManager.ReplacePaymentMethodsWithAsync(getCreditCardsResult.Data.Select(card =>
                        new PaymentData(card.Id, card.DisplayName, (int)card.CardType, card.ExpirationDate,
                            cachedPaymentMethods.FirstOrDefault(cachedCard => cachedCard.CardId == card.Id).RecentlyUsed)));

                    solbeLioCreditCards = getCreditCardsResult.Data.Select(card => new SolbeLioCreditCard(
                        card, cachedPaymentMethods.FirstOrDefault(cachedCard => cachedCard.CardId == card.Id).RecentlyUsed)).ToList();
                }
                
            }

            _solbeLioPaymentMethodsSubject.OnNext(solbeLioCreditCards);
            return solbeLioCreditCards.ToReadOnlyList();
        }
        finally
        {
            _semaphoreSlim.Release();
        }
    }

    /// <summary>
    /// The local entry is removed first. If the remote removal fails, the entry is re-added from
    /// the card's own fields and false is returned, so the cache still lists the card.
    /// </summary>
    private async Task<bool> InternalRemoveCardAsync(SolbeLioCreditCard card, CancellationToken cancellationToken)
    {
        await _paymentMethodsManager.RemovePaymentMethodAsync(card.Id);
        if (!await _creditCardBusinessLogic.RemoveCreditCardAsync(card.Id))
        {
            await _paymentMethodsManager.AddPaymentMethodAsync(new PaymentData(card.Id, card.DisplayName, (int)card.CardType, card.ExpiryDate));
            return false;
        }

        // A non-forced refresh reads the cache, which no longer holds the removed card, and
        // publishes the updated list; an emptied cache falls back to a remote fetch.
        await GetCardsAsync(cancellationToken);
        return true;
    }
}
