/*
 * Manages a popup for the member's payment cards, with a list of saved cards and a form for adding
 * a new one. The card list is rebuilt from the payment service's card stream, and a second
 * subscription sets whether the provider requires a billing address (AVS). PopupState toggles
 * between the list and the form. Adding a card sends the form fields, with the billing address
 * only when AVS is required. Deleting a card asks for confirmation first. Both operations report
 * their result through fire-and-forget toasts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Windows.Input;
using BusinessLogic.Interfaces.Models;
using BusinessLogic.Services.Subjects;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.ProfileModule.Enums;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.ProfileModule.ViewModels;

public sealed class MyCardsViewModel : NorratecPopupViewModelBase, IDisposable
{
    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// Held apart from _disposable, but both are disposed together in Dispose.
    /// </summary>
    private readonly IDisposable _cardsChangedSubscription;
    private readonly IGenericPopupService _genericPopupService;
    private readonly ISolbeLioPaymentService _solbeLioPaymentService;
    private readonly IAsyncHelper _asyncHelper;
    private readonly INotificationToasterManager _notificationToasterManager;

    private bool _isDisposed;
    /// <summary>
    /// Holds the code returned by the country picker. The billing address is built from this code,
    /// while Country holds the value shown in the form.
    /// </summary>
    private string? _countryCode;
    private IEnumerable<SolbeLioPaymentMethodDesignModel>? _paymentMethods;
    private bool _isAvsRequired;
    private string? _cardNumber;
    private DateTime? _expirationDate;
    private string? _ccv;
    private string? _streetAddress;
    private string? _houseNumber;
    private string? _city;
    private string? _postcode;
    private string? _country;
    private string? _state;
    private bool _isCardValid;
    private bool _isLoading;
    private MyCardsPopupState _popupState;


    /// <summary>
    /// Replaced with a newly materialised array on every card emission rather than being updated in
    /// place.
    /// </summary>
    public IEnumerable<SolbeLioPaymentMethodDesignModel>? PaymentMethods
    {
        get => _paymentMethods;
        private set => SetProperty(ref _paymentMethods, value);
    }

    public bool IsAvsRequired
    {
        get => _isAvsRequired;
        private set => SetProperty(ref _isAvsRequired, value);
    }

    public string? CardNumber
    {
        get => _cardNumber;
        set => SetProperty(ref _cardNumber, value);
    }

    public DateTime? ExpirationDate
    {
        get => _expirationDate;
        set => SetProperty(ref _expirationDate, value);
    }

    public string? Ccv
    {
        get => _ccv;
        set => SetProperty(ref _ccv, value);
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

    public string? Country
    {
        get => _country;
        set => SetProperty(ref _country, value);
    }

    public string? State
    {
        get => _state;
        set => SetProperty(ref _state, value);
    }

    /// <summary>
    /// AddCardCommand's can-execute check reads this value, so the add button is enabled only while
    /// it is true.
    /// </summary>
    public bool IsCardValid
    {
        get => _isCardValid;
        set => SetProperty(ref _isCardValid, value);
    }

    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value);
    }

    public MyCardsPopupState PopupState
    {
        get => _popupState;
        private set => SetProperty(ref _popupState, value);
    }

    public ICommand ChangePopupStateCommand { get; }
    public ICommand DeletePaymentMethodCommand { get; }
    public ICommand AddCardCommand { get; }
    public ICommand ChooseCountryCommand { get; }

    public MyCardsViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        IGenericPopupService genericPopupService,
        ISolbeLioPaymentService solbeLioPaymentService,
        IAsyncHelper asyncHelper,
        INotificationToasterManager notificationToasterManager,
        PaymentProviderRequirementsSubject paymentProviderRequirementsSubject) : base(navigationService, popupService)
    {
        _genericPopupService = genericPopupService;
        _solbeLioPaymentService = solbeLioPaymentService;
        _asyncHelper = asyncHelper;
        _notificationToasterManager = notificationToasterManager;
        _disposable = [];

        AddCardCommand = new AsyncRelayCommand(OnAddCardCommandAsync, () => IsCardValid);
        ChangePopupStateCommand = new RelayCommand(OnChangePopupStateCommand);
        DeletePaymentMethodCommand = new AsyncRelayCommand<ISolbeLioPaymentMethod>(OnDeletePaymentMethodCommandAsync);
        ChooseCountryCommand = new AsyncRelayCommand(OnChooseCountryCommandAsync);

        _cardsChangedSubscription = _solbeLioPaymentService.ObserveCards(_cancellationToken)
            .Subscribe(cards =>
            {
                // Each emission maps every card to its own design model and swaps in the whole
                // collection at once.
                PaymentMethods = [.. cards.Select(card => new SolbeLioPaymentMethodDesignModel(card, int.MaxValue))];
            });

        // A null requirements value counts as not required, so cards are then added without a
        // billing address.
        paymentProviderRequirementsSubject
            .Subscribe(subject => IsAvsRequired = subject?.IsBillingAddressRequired ?? false)
            .DisposeWith(_disposable);
    }

    private async Task OnChooseCountryCommandAsync()
    {
        var result = await _popupService.ShowPopupAsync<CountrySelectorViewModel, CountrySelectionResultModel>();

        // A dismissed picker (null Country) keeps the previously chosen code and country
        // unchanged.
        if (result.Country is null)
            return;

        _countryCode = result.CountryCode;
        Country = result.Country;
    }

    private async Task OnAddCardCommandAsync()
    {
        IsLoading = true;
        // With AVS, the card model also carries a billing address built from the form fields and
        // _countryCode. Otherwise only the number, expiry and CCV are sent. The null-forgiving
        // operators assume the form was filled before the command was enabled.
        var card = IsAvsRequired ?
            await _solbeLioPaymentService.AddCardAsync(new NorratecCardModel(CardNumber!, ExpirationDate!.Value, Ccv!,
                new NorratecCardBillingAddress(_countryCode!, State!, City!, Postcode!, StreetAddress!, HouseNumber!)), _cancellationToken) :
            await _solbeLioPaymentService.AddCardAsync(new NorratecCardModel(CardNumber!, ExpirationDate!.Value, Ccv!), _cancellationToken);
        IsLoading = false;

        // A non-null card means success: a success toast is shown and the popup returns to the
        // list. On failure the form stays open with its values, so the user can retry. Toasts are
        // fired and forgotten, so the command finishes without waiting for them.
        if (card is not null)
        {
            _asyncHelper.FireTaskAndForget(() =>
                _notificationToasterManager.ShowNotificationAsync(ToasterState.Success,
                TextResources.MyCardsNewCardAddedSuccessfullyText, type: NotificationToasterType.Popup));

            PopupState = MyCardsPopupState.CardsListView;
        }
        else
        {
            _asyncHelper.FireTaskAndForget(() =>
                _notificationToasterManager.ShowNotificationAsync(ToasterState.Error,
                TextResources.GenericErrorText, type: NotificationToasterType.Popup));
        }
    }

    /// <summary>
    /// Each invocation flips between the list view and the add-card form.
    /// </summary>
    private void OnChangePopupStateCommand() => PopupState = PopupState is MyCardsPopupState.CardsListView ?
        MyCardsPopupState.AddNewCardView : MyCardsPopupState.CardsListView;

    private async Task OnDeletePaymentMethodCommandAsync(ISolbeLioPaymentMethod? paymentMethodModel)
    {
        var genericPopupResult = await _genericPopupService.ShowGenericPopupAsync(GenericPopupType.RemovePaymentMethod);

        // Any answer other than Accept, including a dismissed popup, aborts before the service is
        // called.
        if (genericPopupResult != GenericPopupResult.Accept)
            return;

        // The selected item is cast to SolbeLioCreditCard before it is passed to RemoveCardAsync.
        var result = await _solbeLioPaymentService.RemoveCardAsync((SolbeLioCreditCard)paymentMethodModel!, _cancellationToken);

        if (result)
        {
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Success,
                TextResources.MyCardsCardDeletedSuccessfullyText, type: NotificationToasterType.Popup));
        }
        else
        {
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error,
                TextResources.GenericErrorText, type: NotificationToasterType.Popup));
        }
    }

    private void Dispose(bool disposing)
    {
        if (_isDisposed) return;

        if (disposing)
        {
            _disposable.Dispose();
            // This subscription is not in _disposable, so it needs its own Dispose call here.
            _cardsChangedSubscription.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
    }
}
