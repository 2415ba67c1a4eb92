/*
 * Runs a multi-step popup that tops up the user's wallet by card. The user picks a preset amount
 * or types one, then picks a saved card or enters a new one, and one main button and one back
 * button move between the steps. Each step change goes through the StateChange interaction, whose
 * handler sets PopupState and clears the amount when going back to amount selection. A saved card
 * is charged directly. A new card is saved first if the user chose that, then tokenized, then
 * charged. On success a balance refresh starts without being awaited, the popup closes and a
 * success toast shows.
 */
using CommunityToolkit.Mvvm.Input;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Services.Subjects;
using NORRATEC.Interfaces.Enums.PlatformPay;
using NORRATEC.Interfaces.Models;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using ReactiveUI;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using SolbeLio.CoreModule.Assignments;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using System.Windows.Input;
using SolbeLio.CommonModule.Enums;
using System.Globalization;

namespace SolbeLio.CoreModule.ViewModels;

public sealed class TopUpWithCreditCardViewModel : NorratecPopupViewModelBase, IInitialize, IDisposable
{
    /// <summary>
    /// Holds the StateChange handler registration and the provider-requirements subscription, so
    /// both end together in Dispose.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly SolbeLioWalletBalanceAssignment _solbeLioWalletBalanceAssignment;
    private readonly IAsyncHelper _asyncHelper;
    private readonly PaymentProviderRequirementsSubject _paymentProviderRequirementsSubject;
    private readonly ISolbeLioPaymentService _solbeLioPaymentService;
    private readonly IPaymentBusinessLogic _paymentBusinessLogic;

    private bool _isDisposed;
    /// <summary>
    /// Set when the user moves to the custom-amount step and cleared when the state returns to
    /// SelectAmount. It decides whether Back from SelectCard leads to EnterAmount or SelectAmount.
    /// </summary>
    private bool _isEnteringCustomAmount;
    private TopUpWithCreditCardPopupState _popupState;
    private bool _isLoading;
    /// <summary>
    /// Follows the latest provider-requirements emission and decides whether a new card is built
    /// with a billing address.
    /// </summary>
    private bool _isAvsRequired;
    private string _cardNumber;
    private string? _streetAddress;
    private string? _houseNumber;
    private string? _city;
    private string? _postcode;
    private string? _state;
    private string? _country;
    private DateTime? _expirationDate;
    private string _ccv;
    private bool _isCardValid;
    private bool _isSaveCardSelected;
    private string _topUpAmount;
    private IEnumerable<SolbeLioPaymentMethodDesignModel> _paymentMethods;

    /// <summary>
    /// Used here as the only way to change PopupState. Callers await Handle, and the handler
    /// registered in SubscribeToObservables answers at once.
    /// </summary>
    public Interaction<TopUpWithCreditCardPopupState, Unit> StateChange { get; }
    /// <summary>
    /// Select is deferred, so each enumeration of this sequence runs the projection again and
    /// builds new design model objects.
    /// </summary>
    public IEnumerable<TopUpAmountDesignModel> SelectableTopUpAmounts { get; }
    public decimal MinimumTopUpAmount { get; }
    public decimal MaximumTopUpAmount { get; }
    public decimal MaximumWalletAmount { get; }

    /// <summary>
    /// Computed on each read and never stored, so every setter it depends on raises its change by
    /// hand. SelectAmount falls to the default arm and gives false. Example with a minimum of 10
    /// and a maximum of 500 in EnterAmount: "25" enables the button, while "5", "600" or "abc"
    /// disable it.
    /// </summary>
    public bool IsButtonEnabled =>
        PopupState switch
        {
            TopUpWithCreditCardPopupState.SelectCard => PaymentMethods.Any(method => method.IsSelected),
            TopUpWithCreditCardPopupState.EnterAmount => !string.IsNullOrWhiteSpace(TopUpAmount) && ValidateCustomAmount(),
            TopUpWithCreditCardPopupState.AddCard => IsCardValid,
            _ => false
        };

    public TopUpWithCreditCardPopupState PopupState
    {
        get => _popupState;
        // The button rule depends on the state, so a state change must also refresh
        // IsButtonEnabled.
        private set =>
            SetProperty(ref _popupState, value, () =>
            {
                OnPropertyChanged(nameof(IsButtonEnabled));
            });
    }

    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value);
    }

    public IEnumerable<SolbeLioPaymentMethodDesignModel> PaymentMethods
    {
        get => _paymentMethods;
        private set => SetProperty(ref _paymentMethods, value);
    }

    public bool IsAvsRequired
    {
        get => _isAvsRequired;
        private set => SetProperty(ref _isAvsRequired, value);
    }

    public string CardNumber
    {
        get => _cardNumber;
        set => SetProperty(ref _cardNumber, value);
    }

    public string? StreetAddress
    {
        get => _streetAddress;
        set => SetProperty(ref _streetAddress, value);
    }

    public string? HouseNumber
    {
        get => _houseNumber;
        set => SetProperty(ref _houseNumber, value);
    }

    public string? City
    {
        get => _city;
        set => SetProperty(ref _city, value);
    }

    public string? Postcode
    {
        get => _postcode;
        set => SetProperty(ref _postcode, value);
    }

    public string? State
    {
        get => _state;
        set => SetProperty(ref _state, value);
    }

    public string? Country
    {
        get => _country;
        set => SetProperty(ref _country, value);
    }

    public DateTime? ExpirationDate
    {
        get => _expirationDate;
        set => SetProperty(ref _expirationDate, value);
    }

    public string Ccv
    {
        get => _ccv;
        set => SetProperty(ref _ccv, value);
    }

    public bool IsCardValid
    {
        get => _isCardValid;
        // The view sets this flag, and it is the whole button rule in the AddCard state.
        set => SetProperty(ref _isCardValid, value, () =>
        {
            OnPropertyChanged(nameof(IsButtonEnabled));
        });
    }

    public bool IsSaveCardSelected
    {
        get => _isSaveCardSelected;
        set => SetProperty(ref _isSaveCardSelected, value);
    }

    public string TopUpAmount
    {
        get => _topUpAmount;
        // Kept as text so it can hold partial input. It is parsed with decimal.TryParse under the
        // current culture, both for validation and for both kinds of top-up.
        set => SetProperty(ref _topUpAmount, value, () =>
        {
            OnPropertyChanged(nameof(IsButtonEnabled));
        });
    }

    public ICommand ButtonCommand { get; set; }
    public ICommand BackButtonCommand { get; set; }
    public ICommand SelectTopUpAmountCommand { get; set; }
    public ICommand SelectCustomTopUpAmountCommand { get; set; }
    public ICommand SelectPaymentMethodCommand { get; set; }
    public ICommand GoToNewCardCommand { get; set; }

    public TopUpWithCreditCardViewModel(IAppNavigationService navigationService,
        IPopupService popupService,
        INotificationToasterManager notificationToasterManager,
        SolbeLioWalletBalanceAssignment solbeLioWalletBalanceAssignment,
        IAsyncHelper asyncHelper,
        ISolbeLioInstanceSettings instanceSettings,
        PaymentProviderRequirementsSubject paymentProviderRequirementsSubject,
        ISolbeLioPaymentService solbeLioPaymentService,
        IPaymentBusinessLogic paymentBusinessLogic)
        : base(navigationService, popupService)
    {
        _notificationToasterManager = notificationToasterManager;
        _solbeLioWalletBalanceAssignment = solbeLioWalletBalanceAssignment;
        _asyncHelper = asyncHelper;
        _paymentProviderRequirementsSubject = paymentProviderRequirementsSubject;
        _solbeLioPaymentService = solbeLioPaymentService;
        _paymentBusinessLogic = paymentBusinessLogic;
        _disposable = new CompositeDisposable();

        StateChange = new Interaction<TopUpWithCreditCardPopupState, Unit>();

        PaymentMethods = Enumerable.Empty<SolbeLioPaymentMethodDesignModel>();

        // The configured limits are read once here, so a later change to the settings does not
        // reach this view model.
        SelectableTopUpAmounts = instanceSettings.AccountTopUpConfig.PredefinedTopUpValues
            .Select(value => new TopUpAmountDesignModel(value));
        MinimumTopUpAmount = instanceSettings.AccountTopUpConfig.MinimumTopUpAmount;
        MaximumTopUpAmount = instanceSettings.AccountTopUpConfig.MaximumTopUpAmount;
        MaximumWalletAmount = instanceSettings.AccountTopUpConfig.MaximumWalletAmount;

        ButtonCommand = new AsyncRelayCommand(OnButtonCommandAsync);
        SelectTopUpAmountCommand = new AsyncRelayCommand<TopUpAmountDesignModel>(OnSelectTopUpAmountCommandAsync);
        SelectCustomTopUpAmountCommand = new AsyncRelayCommand(OnSelectCustomTopUpAmountCommandAsync);
        SelectPaymentMethodCommand = new RelayCommand<ISolbeLioPaymentMethod>(OnSelectPaymentMethodCommand);
        GoToNewCardCommand = new AsyncRelayCommand(OnGoToNewCardCommandAsync);
        BackButtonCommand = new AsyncRelayCommand(OnBackButtonCommandAsync);

        // Subscribing in the constructor puts the StateChange handler in place before any command
        // can call Handle on it.
        SubscribeToObservables();
    }

    private void SubscribeToObservables()
    {
        StateChange.RegisterHandler(interaction =>
        {
            // The state is set before the reset below, so IsButtonEnabled is already judged
            // against the new state.
            PopupState = interaction.Input;

            // Going back to SelectAmount drops the old amount and the custom flag, so a later Back
            // from SelectCard returns to SelectAmount.
            if (PopupState is TopUpWithCreditCardPopupState.SelectAmount)
            {
                TopUpAmount = string.Empty;
                _isEnteringCustomAmount = false;
            }

            // In ReactiveUI, a handler that sets no output leaves the interaction unhandled, and
            // Handle then throws.
            interaction.SetOutput(Unit.Default);
        }).DisposeWith(_disposable);

        _paymentProviderRequirementsSubject.Subscribe(requirements =>
        {
            IsAvsRequired = requirements.IsBillingAddressRequired;
        }).DisposeWith(_disposable);
    }

    public async Task InitializeAsync()
    {
        await GetPaymentMethodsAsync();
    }

    private async Task GetPaymentMethodsAsync()
    {
        // The base class supplies _cancellationToken, so this load stops with that token.
        var paymentMethods = await _solbeLioPaymentService.GetCardsAsync(_cancellationToken, false);
        // ToList fixes the wrappers, so the IsSelected flags set later stay on the same objects
        // that the button rule and HandleTopUpAsync read.
        PaymentMethods = paymentMethods.Select(paymentMethod => new SolbeLioPaymentMethodDesignModel(paymentMethod, int.MaxValue)).ToList();
    }

    private async Task OnSelectTopUpAmountCommandAsync(TopUpAmountDesignModel topUpAmount)
    {
        // The amount is formatted with the current culture, which is also the culture TryParse
        // uses later, so the text parses back to the same value. For example, 25.5 under a German
        // culture becomes "25,5" and parses back to 25.5.
        TopUpAmount = topUpAmount.Amount.ToString(CultureInfo.CurrentCulture);
        await StateChange.Handle(TopUpWithCreditCardPopupState.SelectCard);
    }

    private async Task OnGoToNewCardCommandAsync()
    {
        await StateChange.Handle(TopUpWithCreditCardPopupState.AddCard);
    }

    private void OnSelectPaymentMethodCommand(ISolbeLioPaymentMethod? selectedPaymentMethod)
    {
        foreach (var paymentMethod in PaymentMethods)
        {
            // At most the matching method ends up selected. A null or unknown argument leaves
            // every method unselected.
            paymentMethod.IsSelected = (paymentMethod.PaymentMethod == selectedPaymentMethod);
        }

        // IsSelected changes on the child models and raises nothing here, so the button state has
        // to be refreshed explicitly.
        OnPropertyChanged(nameof(IsButtonEnabled));
    }

    private async Task OnSelectCustomTopUpAmountCommandAsync()
    {
        _isEnteringCustomAmount = true;
        await StateChange.Handle(TopUpWithCreditCardPopupState.EnterAmount);
    }

    /// <summary>
    /// The main button's action depends on the state. SelectAmount has no case, so pressing the
    /// button there does nothing.
    /// </summary>
    private async Task OnButtonCommandAsync()
    {
        switch (PopupState)
        {
            case TopUpWithCreditCardPopupState.SelectCard:
                await HandleTopUpAsync();
                break;
            case TopUpWithCreditCardPopupState.EnterAmount:
                await StateChange.Handle(TopUpWithCreditCardPopupState.SelectCard);
                break;
            case TopUpWithCreditCardPopupState.AddCard:
                // Only the new-card path shows a toast for a false result here. The saved-card
                // path reports its own failures inside HandleTopUpAsync and
                // TopUpWithCreditCardAsync.
                if (!await HandleTopUpWithNewCardAsync())
                {
                    await _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText);
                }
                break;
        }
    }

    private async Task<bool> HandleTopUpWithNewCardAsync()
    {
        // ExpirationDate must hold a value, because .Value throws on null. When an address is
        // required, the six address fields are passed in with the null-forgiving operator.
        var card = IsAvsRequired
            ? new NorratecCardModel(CardNumber, ExpirationDate!.Value, Ccv, new NorratecCardBillingAddress(Country!, State!, City!, Postcode!, StreetAddress!, HouseNumber!))
            : new NorratecCardModel(CardNumber, ExpirationDate!.Value, Ccv, null);

        // The card is saved before the charge. If saving fails, no charge is attempted and false
        // is returned.
        if (IsSaveCardSelected && !await AddMemberCardAsync(card))
        {
            return false;
        }

        return await TopUpWithNewCardAsync(card);
    }

    private async Task HandleTopUpAsync()
    {
        // Only a selected method of type CreditCard is charged. No selection or any other type
        // makes the button do nothing.
        var paymentMethodType = PaymentMethods.FirstOrDefault(paymentMethod => paymentMethod.IsSelected)?.PaymentMethod?.Type;

        if (paymentMethodType is PaymentMethodType.CreditCard)
        {
            if (!decimal.TryParse(TopUpAmount, out var amount))
            {
                await _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText);
                return;
            }

            await TopUpWithCreditCardAsync(
                (SolbeLioCreditCard)PaymentMethods.FirstOrDefault(paymentMethod => paymentMethod.IsSelected)!.PaymentMethod!,
                amount);
        }
    }

    private async Task OnBackButtonCommandAsync()
    {
        // Back reverses the forward flow. SelectCard returns to whichever amount step the user
        // came from, and SelectAmount closes the popup.
        switch (PopupState)
        {
            case TopUpWithCreditCardPopupState.EnterAmount:
                await StateChange.Handle(TopUpWithCreditCardPopupState.SelectAmount);
                break;
            case TopUpWithCreditCardPopupState.AddCard:
                await StateChange.Handle(TopUpWithCreditCardPopupState.SelectCard);
                break;
            case TopUpWithCreditCardPopupState.SelectCard:
                await StateChange.Handle(_isEnteringCustomAmount
                    ? TopUpWithCreditCardPopupState.EnterAmount
                    : TopUpWithCreditCardPopupState.SelectAmount);
                break;
            case TopUpWithCreditCardPopupState.SelectAmount:
                OnClosePopupCommand();
                break;
        }
    }

    private async Task TopUpWithCreditCardAsync(SolbeLioCreditCard card, decimal amount)
    {
        IsLoading = true;
        // The CCV typed into the view is sent along with the saved card's data.
        var result = await _paymentBusinessLogic.TopUpWithCardAsync(card.ToTopUpRequest(
            amount,
            Ccv,
            NorratecAccountProviderType.TASK));
        IsLoading = false;

        if (!result.IsSuccess)
        {
            await _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText);
            return;
        }

        // The refresh runs with CancellationToken.None rather than the view model's token and is
        // not awaited, so the popup closes without waiting for it.
        _asyncHelper.FireTaskAndForget(() => _solbeLioWalletBalanceAssignment.GetWalletBalanceAsync(CancellationToken.None, true));
        OnClosePopupCommand();
        await _notificationToasterManager.ShowNotificationAsync(ToasterState.Success, TextResources.TopUpWithCreditCardPopupSuccessText);
    }

    private async Task<bool> TopUpWithNewCardAsync(NorratecCardModel card)
    {
        IsLoading = true;

        // Each failure path clears IsLoading before it returns false, and the caller then shows
        // the generic error toast.
        if (decimal.TryParse(TopUpAmount, out var currentAmount) is false)
        {
            IsLoading = false;
            return false;
        }

        // The card is tokenized as a temporary card, and a null response counts as failure.
        var response = await _solbeLioPaymentService.TokenizeTemporaryCardAsync(card, _cancellationToken);

        if (response is null)
        {
            IsLoading = false;
            return false;
        }

        // The charge uses the tokenized response rather than the raw card, again with the entered
        // CCV.
        var result = await _paymentBusinessLogic.TopUpWithCardAsync(response.ToTopUpRequest(currentAmount, Ccv, NorratecAccountProviderType.TASK));
        IsLoading = false;

        if (!result.IsSuccess)
        {
            return false;
        }

        _asyncHelper.FireTaskAndForget(() => _solbeLioWalletBalanceAssignment.GetWalletBalanceAsync(CancellationToken.None, true));
        OnClosePopupCommand();
        await _notificationToasterManager.ShowNotificationAsync(ToasterState.Success, TextResources.TopUpWithCreditCardPopupSuccessText);

        return true;
    }

    private async Task<bool> AddMemberCardAsync(NorratecCardModel cardModel)
    {
        var card = await _solbeLioPaymentService.AddCardAsync(cardModel, _cancellationToken);

        if (card is null)
        {
            // The error toast is started without being awaited. The false return then stops the
            // charge in HandleTopUpWithNewCardAsync.
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(
                ToasterState.Error,
                TextResources.GenericErrorText));
            return false;
        }

        return true;
    }

    private bool ValidateCustomAmount()
    {
        if (!decimal.TryParse(TopUpAmount, out var amount))
        {
            return false;
        }

        // Both bounds are inclusive. With limits of 10 and 500, an amount of exactly 10 or 500
        // passes.
        return amount >= MinimumTopUpAmount && amount <= MaximumTopUpAmount;
    }

    private void Dispose(bool disposing)
    {
        // The guard makes repeated Dispose calls harmless, so subscriptions are released only
        // once.
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
    }
}
