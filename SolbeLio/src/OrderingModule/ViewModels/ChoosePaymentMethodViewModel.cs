/*
 * Popup view model that lists the available payment methods, lets the user pick one, or lets them
 * enter a new card and either save it to the member's account or tokenize it as a temporary card.
 * InitializeAsync must run before the list is shown: it resolves login state, builds the sorted
 * list and marks the current selection. Every successful choice is pushed into the shared
 * SelectedPaymentMethodSubject and the popup is closed. PopupState switches between the list view
 * and the add-card form, and each switch is awaited through StateChange so the view can react.
 * Whether a billing address is needed comes from a provider-requirements subscription that lives
 * in the composite disposable until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Services.Subjects;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using ReactiveUI;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Subjects;
using MITAREL.Core.Abstractions.Interfaces;
using SolbeLio.CoreModule.Extensions;

namespace SolbeLio.OrderingModule.ViewModels;

public sealed class ChoosePaymentMethodViewModel :
    NorratecPopupViewModelBase,
    IInitializeWith<ChoosePaymentMethodNavigationModel>,
    IDisposable
{
    /// <summary>
    /// Owns the provider-requirements subscription made in the constructor and is released by
    /// Dispose(true).
    /// </summary>
    private readonly CompositeDisposable _disposable;
    private readonly ISolbeLioMemberService _solbeLioMemberService;
    private readonly ISolbeLioPaymentService _solbeLioPaymentService;
    private readonly IAsyncHelper _asyncHelper;
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly SelectedPaymentMethodSubject _selectedPaymentMethodSubject;
    private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;

    private bool _isDisposed;
    /// <summary>
    /// Set only by the country selector and used for the billing address, while Country holds the
    /// value shown in the form.
    /// </summary>
    private string _countryCode;
    private IEnumerable<SolbeLioPaymentMethodDesignModel> _paymentMethods;
    private bool _isMemberLogged;
    private bool _isAvsRequired;
    private string _cardNumber;
    private string _streetAddress;
    private string _houseNumber;
    private string _city;
    private string _postcode;
    private string _country;
    private string _state;
    private DateTime? _expirationDate;
    private string _ccv;
    private bool _isCardValid;
    private bool _isSaveCardSelected;
    private bool _isLoading;
    private ChooseCardPopupState _popupState;

    /// <summary>
    /// Awaited after every PopupState change, so the commands complete only once the view's
    /// registered handler has finished.
    /// </summary>
    public Interaction<ChooseCardPopupState, Unit> StateChange { get; }
    /// <summary>
    /// Computed once from the supported payment types; it gates both loading saved cards and
    /// offering the add-new entry.
    /// </summary>
    public bool IsPayByCardSupported { get; }

    public IEnumerable<SolbeLioPaymentMethodDesignModel> PaymentMethods
    {
        get => _paymentMethods;
        private set => SetProperty(ref _paymentMethods, value);
    }

    public bool IsMemberLogged
    {
        get => _isMemberLogged;
        private set => SetProperty(ref _isMemberLogged, value);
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

    public string StreetAddress
    {
        get => _streetAddress;
        set => SetProperty(ref _streetAddress, value);
    }

    public string HouseNumber
    {
        get => _houseNumber;
        set => SetProperty(ref _houseNumber, value);
    }

    public string City
    {
        get => _city;
        set => SetProperty(ref _city, value);
    }

    public string Postcode
    {
        get => _postcode;
        set => SetProperty(ref _postcode, value);
    }

    public string Country
    {
        get => _country;
        set => SetProperty(ref _country, value);
    }

    public string State
    {
        get => _state;
        set => SetProperty(ref _state, value);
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
        set => SetProperty(ref _isCardValid, value);
    }

    public bool IsSaveCardSelected
    {
        get => _isSaveCardSelected;
        set => SetProperty(ref _isSaveCardSelected, value);
    }

    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value);
    }

    public ChooseCardPopupState PopupState
    {
        get => _popupState;
        private set => SetProperty(ref _popupState, value);
    }

    public ICommand ChangePopupStateCommand { get; }
    public ICommand SelectPaymentMethodCommand { get; }
    public ICommand AddCardCommand { get; }
    public ICommand ChooseCountryCommand { get; }
    public ICommand BackCommand { get; }

    public ChoosePaymentMethodViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        ISolbeLioMemberService solbeLioMemberService,
        ISolbeLioPaymentService solbeLioPaymentService,
        IAsyncHelper asyncHelper,
        INotificationToasterManager notificationToasterManager,
        SelectedPaymentMethodSubject selectedPaymentMethodSubject,
        ISolbeLioInstanceSettings solbeLioInstanceSettings,
        PaymentProviderRequirementsSubject paymentProviderRequirementsSubject,
        IPaymentBusinessLogic paymentBusinessLogic)
        : base(navigationService, popupService)
    {
        _solbeLioMemberService = solbeLioMemberService;
        _solbeLioPaymentService = solbeLioPaymentService;
        _asyncHelper = asyncHelper;
        _notificationToasterManager = notificationToasterManager;
        _selectedPaymentMethodSubject = selectedPaymentMethodSubject;
        _solbeLioInstanceSettings = solbeLioInstanceSettings;
        _disposable = new CompositeDisposable();

        ChangePopupStateCommand = new AsyncRelayCommand(OnChangePopupStateCommandAsync);
        SelectPaymentMethodCommand = new RelayCommand<ISolbeLioPaymentMethod>(OnSelectPaymentMethodCommand);
        // Runs only in the add-card view, while no request is in progress, and once IsCardValid
        // has been set to true.
        AddCardCommand = new AsyncRelayCommand(
            OnAddCardCommandAsync,
            () => _popupState == ChooseCardPopupState.AddNewCardView && !IsLoading && IsCardValid);
        BackCommand = new AsyncRelayCommand(OnBackCommandAsync);
        ChooseCountryCommand = new AsyncRelayCommand(OnChooseCountryCommandAsync);
        StateChange = new Interaction<ChooseCardPopupState, Unit>();
        PopupState = ChooseCardPopupState.ChooseCardView;

        PaymentMethods = Enumerable.Empty<SolbeLioPaymentMethodDesignModel>();
        IsPayByCardSupported = paymentBusinessLogic.SupportedPaymentTypes.HasFlag(NorratecPaymentTypes.Card);

        // Null emissions are skipped, so IsAvsRequired keeps its last value until real
        // requirements arrive.
        paymentProviderRequirementsSubject
            .WhereNotNull()
            .Subscribe(requirements =>
            {
                IsAvsRequired = requirements.IsBillingAddressRequired;
            })
            .DisposeWith(_disposable);
    }

    /// <summary>
    /// A null Country means the selector was dismissed, so the earlier code and name are kept. The
    /// code and display name are stored separately.
    /// </summary>
    private async Task OnChooseCountryCommandAsync()
    {
        CountrySelectionResultModel result = await _popupService
            .ShowPopupAsync<CountrySelectorViewModel, CountrySelectionResultModel>();

        if (result.Country == null)
            return;

        _countryCode = result.CountryCode;
        Country = result.Country;
    }

    /// <summary>
    /// Order matters: IsMemberLogged must be known before the list is built because it gates saved
    /// cards, and preselection needs the finished list.
    /// </summary>
    public async Task InitializeAsync(ChoosePaymentMethodNavigationModel navigationModel)
    {
        IsMemberLogged = (await _solbeLioMemberService
            .GetMemberAsync(_cancellationToken))
            .IsMemberLogged();

        await GetPaymentMethodsAsync(navigationModel.SelectedPaymentMethod);

        PreselectPaymentMethod(navigationModel.SelectedPaymentMethod);
    }

    /// <summary>
    /// Saved cards get display index 1, while the temporary card and the add-new entry get
    /// Int32.MaxValue. Additional payments bring their own index. OrderBy is stable, so ties keep
    /// insertion order, and a temporary card therefore sorts before the add-new entry even though
    /// both have MaxValue.
    /// </summary>
    private async Task GetPaymentMethodsAsync(ISolbeLioPaymentMethod selectedPaymentMethod)
    {
        var paymentMethods = new List<SolbeLioPaymentMethodDesignModel>();

        if (IsMemberLogged && IsPayByCardSupported)
        {
            var cards = await _solbeLioPaymentService.GetCardsAsync(_cancellationToken);

            paymentMethods.AddRange(cards.Select(paymentMethod =>
                new SolbeLioPaymentMethodDesignModel(paymentMethod, 1)));
        }

        // A temporary card is not returned by GetCardsAsync, so it is added back from the current
        // selection to keep it visible.
        if (selectedPaymentMethod?.Type is PaymentMethodType.TemporaryCard)
        {
            paymentMethods.Add(new SolbeLioPaymentMethodDesignModel(selectedPaymentMethod, Int32.MaxValue));
        }

        var additionalPaymentTypes = await _solbeLioPaymentService.GetAdditionalPaymentsAsync();
        paymentMethods.AddRange(additionalPaymentTypes);

        if (IsPayByCardSupported)
        {
            paymentMethods.Add(new SolbeLioPaymentMethodDesignModel(new AddNewPaymentMethod(), Int32.MaxValue));
        }

        PaymentMethods = paymentMethods
            .OrderBy(paymentMethod => paymentMethod.DisplayIndex)
            .ToList();
    }

    /// <summary>
    /// Saved credit cards are matched by Id rather than by instance, and a missing card is silently
    /// ignored. Other types mark the first entry of the same type; First throws
    /// InvalidOperationException when the list has no such entry.
    /// </summary>
    private void PreselectPaymentMethod(ISolbeLioPaymentMethod selectedPaymentMethod)
    {
        if (selectedPaymentMethod == null)
            return;

        switch (selectedPaymentMethod.Type)
        {
            case PaymentMethodType.CreditCard:
                var selectedCreditCard = (SolbeLioCreditCard)selectedPaymentMethod;
                SolbeLioPaymentMethodDesignModel? model = PaymentMethods
                    .FirstOrDefault(paymentMethod =>
                        paymentMethod.PaymentMethod is SolbeLioCreditCard card &&
                        card.Id == selectedCreditCard.Id);

                if (model != null)
                {
                    model.IsSelected = true;
                }
                break;

            case PaymentMethodType.TemporaryCard:
            case PaymentMethodType.PlatformPay:
            case PaymentMethodType.BankTransfer:
            case PaymentMethodType.PayPal:
            // AccountCharge is only preselected when the instance enables it and a member is
            // logged in; otherwise it falls through to the default case and throws.
            case PaymentMethodType.AccountCharge when _solbeLioInstanceSettings.IsAccountChargeEnabled && IsMemberLogged:
                PaymentMethods.First(paymentMethod => paymentMethod.PaymentMethod.Type == selectedPaymentMethod.Type).IsSelected = true;
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(selectedPaymentMethod.Type), $"{selectedPaymentMethod.Type} is not supported.");
        }
    }

    /// <summary>
    /// With AVS required, the billing address is built from the form fields using the stored
    /// country code. The card is saved to the account only for a logged-in member who ticked save;
    /// otherwise it is tokenized as a temporary card. IsLoading stays true for the whole request,
    /// which is part of the AddCardCommand predicate.
    /// </summary>
    private async Task OnAddCardCommandAsync()
    {
        IsLoading = true;

        NorratecCardModel cardModel = IsAvsRequired
            ? new NorratecCardModel(CardNumber, ExpirationDate!.Value, Ccv, new NorratecCardBillingAddress(_countryCode!, State!, City!, Postcode!, StreetAddress!, HouseNumber!))
            : new NorratecCardModel(CardNumber, ExpirationDate!.Value, Ccv);

        if (IsMemberLogged && IsSaveCardSelected)
        {
            await AddMemberCardAsync(cardModel);
        }
        else
        {
            await TokenizeCardAsync(cardModel);
        }

        IsLoading = false;
    }

    /// <summary>
    /// A null result shows a generic error toast and leaves the popup open for another try. The
    /// toasts are fire-and-forget, so closing does not wait for them.
    /// </summary>
    private async Task AddMemberCardAsync(NorratecCardModel cardModel)
    {
        SolbeLioCreditCard? card = await _solbeLioPaymentService.AddCardAsync(cardModel, _cancellationToken);

        if (card == null)
        {
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText));

            return;
        }

        _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Success, TextResources.ChoosePaymentMethodCardAddedSuccessfulText));

        _selectedPaymentMethodSubject.OnNext(card);
        ClosePopup();
    }

    /// <summary>
    /// A tokenized card is published and the popup closes without a success toast. A null result
    /// only shows the error toast, and the form stays open.
    /// </summary>
    private async Task TokenizeCardAsync(NorratecCardModel cardModel)
    {
        SolbeLioTemporaryCreditCard? card = await _solbeLioPaymentService.TokenizeTemporaryCardAsync(cardModel, _cancellationToken);

        if (card != null)
        {
            _selectedPaymentMethodSubject.OnNext(card);
            ClosePopup();
            return;
        }

        _asyncHelper.FireTaskAndForget(() => _notificationToasterManager
            .ShowNotificationAsync(
                ToasterState.Error,
                TextResources.GenericErrorText
            )
        );
    }

    /// <summary>
    /// Clears every other entry so at most the matching one stays selected. If nothing matches,
    /// FirstOrDefault yields null and null is published.
    /// </summary>
    private void OnSelectPaymentMethodCommand(ISolbeLioPaymentMethod selectedPaymentMethod)
    {
        foreach (SolbeLioPaymentMethodDesignModel paymentMethod in PaymentMethods)
        {
            paymentMethod.IsSelected = paymentMethod.PaymentMethod == selectedPaymentMethod;
        }

        _selectedPaymentMethodSubject.OnNext(PaymentMethods.FirstOrDefault(paymentMethod => paymentMethod.IsSelected)?.PaymentMethod);
        ClosePopup();
    }

    /// <summary>
    /// Any state other than ChooseCardView switches back to ChooseCardView, so repeated calls
    /// alternate between the two views.
    /// </summary>
    private async Task OnChangePopupStateCommandAsync()
    {
        PopupState = _popupState == ChooseCardPopupState.ChooseCardView
            ? ChooseCardPopupState.AddNewCardView
            : ChooseCardPopupState.ChooseCardView;

        await StateChange.Handle(_popupState);
    }

    /// <summary>
    /// Unlike the toggle, this always returns to the list view, even when it is already showing.
    /// </summary>
    private async Task OnBackCommandAsync()
    {
        PopupState = ChooseCardPopupState.ChooseCardView;

        await StateChange.Handle(_popupState);
    }

    /// <summary>
    /// The _isDisposed guard makes repeated calls do nothing. Only the subscription container is
    /// released.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (_isDisposed)
            return;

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
