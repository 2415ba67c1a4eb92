/*
 * Shows a popup where the user types a promo code, which is checked against the ordering service
 * while typing. A Rx pipeline built in the constructor resets the state and error text on each
 * change and waits for 500 ms of quiet. It then runs ValidatePromoCodeAsync through SelectTask and
 * writes the returned state back. A successful check stores the recalculated order, and the add
 * command, whose condition is the Success state, closes the popup with the code and that order.
 * Dispose ends the subscription.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using ApiService.DTO.OnlineOrder;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.NavigationModels;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;
using static SolbeLio.CoreModule.Resources.TextResources;

#nullable enable

namespace SolbeLio.OrderingModule.ViewModels;

public sealed class AddPromoCodeViewModel : NorratecPopupViewModelBase<AddPromoCodeResultModel>, IDisposable
{
    private readonly IDisposable _promoCodeChangedSubscription;
    private readonly ISolbeLioOrderingService _solbeLioOrderingService;
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly IAsyncHelper _asyncHelper;
    private bool _isDisposed;
    private OnlineOrderBusinessModel? _recalculatedOrder;
    private string? _promoCode;
    private ValidationState _promoCodeValidationState;
    private string? _promoCodeErrorText;

    public string? PromoCode
    {
        get => _promoCode;
        // Setting the code clears the state at once, before the throttled pipeline runs, so the
        // add command's condition fails until the new text has been checked.
        set => SetProperty(ref _promoCode, value, () => PromoCodeValidationState = ValidationState.NotValidated);
    }
    public ValidationState PromoCodeValidationState
    {
        get => _promoCodeValidationState;
        private set => SetProperty(ref _promoCodeValidationState, value);
    }
    public string? PromoCodeErrorText
    {
        get => _promoCodeErrorText;
        private set => SetProperty(ref _promoCodeErrorText, value);
    }

    public ICommand AddPromotionCommand { get; }

    public AddPromoCodeViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        ISolbeLioOrderingService solbeLioOrderingService,
        INotificationToasterManager notificationToasterManager,
        IAsyncHelper asyncHelper)
        : base(navigationService, popupService)
    {
        _solbeLioOrderingService = solbeLioOrderingService;
        _notificationToasterManager = notificationToasterManager;
        _asyncHelper = asyncHelper;

        AddPromotionCommand = new RelayCommand(OnAddPromotionCommand, () => PromoCodeValidationState == ValidationState.Success);

        // DistinctUntilChanged drops repeats of the same text. Clearing the field only resets the
        // state and error text, because the Where filter stops empty values before the service is
        // called.
        _promoCodeChangedSubscription = this
            .GetPropertyChangedObservable(nameof(PromoCode))
            .Select(_ => PromoCode)
            .DistinctUntilChanged()
            .SubscribeOn(Scheduler.CurrentThread)
            .Do(_ =>
            {
                PromoCodeValidationState = ValidationState.NotValidated;
                PromoCodeErrorText = string.Empty;
            })
            .Where(promoCode => !string.IsNullOrEmpty(promoCode))
            .Throttle(TimeSpan.FromMilliseconds(500))
            .SelectTask(ValidatePromoCodeAsync, _cancellationToken)
            .Subscribe(validationState => PromoCodeValidationState = validationState);
    }

    private async Task<ValidationState> ValidatePromoCodeAsync(string? promoCode, CancellationToken cancellationToken)
    {
        // Validating holds while the service call runs; the state returned below then overwrites
        // it through the subscription.
        PromoCodeValidationState = ValidationState.Validating;
        ValidatePromoCodeResultModel validatePromoCodeResultModel = await _solbeLioOrderingService.ValidatePromoCodeAsync(promoCode!);
        // Cancellation is checked after the call returns, so a cancelled request throws before it
        // touches the stored order or the error text.
        cancellationToken.ThrowIfCancellationRequested();

        // Only Success returns early. Redeemed, Expired and Invalid each set a matching error
        // text. Error and any unknown value start a generic error toast without awaiting it and
        // leave the error text empty, as reset by the pipeline.
        switch (validatePromoCodeResultModel.Result)
        {
            case ValidatePromoCodeResult.Success:
                _recalculatedOrder = validatePromoCodeResultModel.RecalculatedOrder;
                return ValidationState.Success;
            case ValidatePromoCodeResult.Redeemed:
                PromoCodeErrorText = AddPromoCodePopupUserFriendlyRedeemedText;
                break;
            case ValidatePromoCodeResult.Expired:
                PromoCodeErrorText = AddPromoCodePopupUserFriendlyExpiredText;
                break;
            case ValidatePromoCodeResult.Invalid:
                PromoCodeErrorText = AddPromoCodePopupUserFriendlyErrorText;
                break;
            case ValidatePromoCodeResult.Error:
            default:
                _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, GenericErrorText));
                break;
        }

        // Every failure clears the stored order, so an order from an earlier valid code is never
        // returned along with a rejected code.
        _recalculatedOrder = null;

        return ValidationState.Error;
    }

    /// <summary>
    /// Returns the current code with the order stored by the last Success. The command's condition
    /// requires the Success state, which any edit of PromoCode resets.
    /// </summary>
    private void OnAddPromotionCommand()
        => ClosePopup(new AddPromoCodeResultModel(PromoCode!, _recalculatedOrder));

    /// <summary>
    /// Guarded by _isDisposed, so a second call does nothing; the subscription is released only on
    /// the disposing path.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            _promoCodeChangedSubscription.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
        => Dispose(disposing: true);
}
