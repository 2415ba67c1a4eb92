/*
 * Backs the order-summary popup, which shows the cart, moves between the Cart and Checkout states,
 * and places and pays for the order. Each change to the cart, promo code, tip, points, wallet or
 * discount-dollar selection leads to a call to the ordering service to recalculate the online
 * order. The result goes into RecalculatedOnlineOrder, the shared state that most computed
 * properties read. Its setter raises their change notifications and reapplies the payment method
 * and wallet amount. The constructor attaches long-lived subscriptions. OnAppearedAsync attaches
 * per-visit ones, which Clean drops when OnDisappearing runs, so each appearance must be paired
 * with a disappearance.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using ApiService.Services.Subjects;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Cart;
using BusinessLogic.Core.Models.Rewards;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.CoreModule.Models.Tipping;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Extensions;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.Subjects;
using SolbeLio.OrderingModule.ViewModels.ComponentViewModels;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.RewardsModule.Interfaces;
using SolbeLio.RewardsModule.NavigationModels;
using SolbeLio.RewardsModule.ViewModels;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Models.Events;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Subjects;
using MITAREL.Core.Extensions;

namespace SolbeLio.OrderingModule.ViewModels;

/// <summary>
/// Disposing releases the long-lived subscriptions, the guest-data component and the per-visit
/// subscription set together.
/// </summary>
public sealed class OrderSummaryViewModel : NorratecPopupViewModelBase, IDisposable
{
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly ISolbeLioProductService _productService;
    private readonly IOrderConfigHelper _orderConfigHelper;
    private readonly FavouriteProductsSubject _favouriteProductsSubject;
    private readonly ISolbeLioOrderingService _solbeLioOrderingService;
    private readonly ISolbeLioMenuFlowService _menuFlowService;
    private readonly FavouriteMenuFlowsSubject _favouriteMenuFlowsSubject;
    private readonly IAsyncHelper _asyncHelper;
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly SelectedPaymentMethodSubject _selectedPaymentMethodSubject;
    private readonly ISolbeLioAppSettingsService _solbeLioAppSettingsService;
    private readonly ISolbeLioPaymentService _solbeLioPaymentService;
    private readonly ISolbeLioRewardsService _solbeLioRewardsService;
    private readonly IMitarelAnalyticsService _mitarelAnalyticsService;
    private readonly IPlatformService _platformService;
    private readonly ISolbeLioUpsellService _solbeLioUpsellService;
    private readonly ISolbeLioProductService _solbeLioProductService;
    private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;
    private readonly DefaultPaymentMethodTypeSubject _defaultPaymentMethodTypeSubject;
    private readonly ApiInfoSubject _apiInfoSubject;
    private readonly IGenericPopupService _genericPopupService;
    private readonly CurrentlyPlacedOrderSubject _currentlyPlacedOrderSubject;
    /// <summary>
    /// Holds only the subscriptions made in SubscribeToObservables; Clean empties it on each
    /// disappearance and it stays reusable for the next appearance.
    /// </summary>
    private readonly CompositeDisposable _subsctiptionsDisposable;
    /// <summary>
    /// Owns the constructor-time subscriptions, the guest-data component and the per-visit set, so
    /// one Dispose call tears all of them down.
    /// </summary>
    private readonly CompositeDisposable _disposable;

    /// <summary>
    /// Copied from the API info stream; SubscribeToObservables reads both flags to decide whether
    /// to attach the tip and discount-dollar pipelines, so their values at appearance time decide
    /// which pipelines exist for that visit.
    /// </summary>
    private bool _isTippingEnabled;
    private bool _isDiscountDollarsEnabled;
    private bool _isDisposed;
    /// <summary>
    /// The payment method last requested, kept even while SelectedPaymentMethod is forced to null
    /// because nothing is left to pay, so it can be reapplied when the recalculated total makes a
    /// method necessary again.
    /// </summary>
    private ISolbeLioPaymentMethod? _internalSelectedPaymentMethod;
    /// <summary>
    /// Set by PreloadUpsellProductsAsync and awaited again by OnUpsellSelectedCommandAsync, so
    /// selecting an upsell reuses the products already being fetched instead of requesting them a
    /// second time.
    /// </summary>
    private Task<IReadOnlyCollection<SolbeLioProduct>?>? _getUpsellProductsTask;
    private bool _isRedeemPointsSelected;
    private bool _isJalriLorPaymentSelected;
    private int _rewardsCount;
    private ISolbeLioPaymentMethod? _selectedPaymentMethod;
    private bool _isMemberLogged;
    private SolbeLioMember? _member;
    private OrderSummaryPopupState _state;
    private bool _isLoading;
    private bool _isSubmittingOrder;
    private OnlineOrderBusinessModel? _recalculatedOnlineOrder;
    private bool _isDiscountDollarsConfigured;
    private decimal _futureDiscountDollarsPoints;
    private decimal _futureDiscountDollarsValue;
    private DeliverableAction _deliverableAction;
    private string? _dropOffInstructions;
    /// <summary>
    /// The wallet amount put toward this order, never more than the wallet balance or the amount
    /// left to pay.
    /// </summary>
    private decimal _redeemedJalriLorBalance;
    private IEnumerable<SolbeLioUpsellProduct> _recommendedUpsells = Enumerable.Empty<SolbeLioUpsellProduct>();

    /// <summary>
    /// Only stores dependencies and builds commands here; no recalculation runs until
    /// OnAppearedAsync, although the API-info and state handlers are live from this point.
    /// </summary>
    public OrderSummaryViewModel(IAppNavigationService navigationService,
        IPopupService popupService,
        SolbeLioMemberSubject solbeLioMemberSubject,
        SolbeLioCurrentOrder currentOrder,
        ISolbeLioProductService productService,
        IOrderConfigHelper orderConfigHelper,
        FavouriteProductsSubject favouriteProductsSubject,
        ISolbeLioOrderingService solbeLioOrderingService,
        ISolbeLioMenuFlowService menuFlowService,
        ISolbeLioInstanceSettings solbeLioInstanceSettings,
        FavouriteMenuFlowsSubject menuFlowsSubject,
        IAsyncHelper asyncHelper,
        INotificationToasterManager notificationToasterManager,
        SelectedPaymentMethodSubject selectedPaymentMethodSubject,
        ISolbeLioAppSettingsService solbeLioAppSettingsService,
        ISolbeLioPaymentService solbeLioPaymentService,
        ISolbeLioRewardsService solbeLioRewardsService,
        IMitarelAnalyticsService mitarelAnalyticsService,
        ApiInfoSubject apiInfoSubject,
        IPlatformService platformService,
        ISolbeLioUpsellService solbeLioUpsellService,
        ISolbeLioProductService solbeLioProductService,
        DefaultPaymentMethodTypeSubject defaultPaymentMethodTypeSubject,
        GuestDataComponentViewModel guestDataComponentViewModel,
        IGenericPopupService genericPopupService,
        CurrentlyPlacedOrderSubject currentlyPlacedOrderSubject)
        : base(navigationService, popupService)
    {
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _productService = productService;
        _orderConfigHelper = orderConfigHelper;
        _favouriteProductsSubject = favouriteProductsSubject;
        _solbeLioOrderingService = solbeLioOrderingService;
        _menuFlowService = menuFlowService;
        _solbeLioInstanceSettings = solbeLioInstanceSettings;
        _favouriteMenuFlowsSubject = menuFlowsSubject;
        _asyncHelper = asyncHelper;
        _notificationToasterManager = notificationToasterManager;
        _selectedPaymentMethodSubject = selectedPaymentMethodSubject;
        _solbeLioAppSettingsService = solbeLioAppSettingsService;
        _solbeLioPaymentService = solbeLioPaymentService;
        _solbeLioRewardsService = solbeLioRewardsService;
        _mitarelAnalyticsService = mitarelAnalyticsService;
        _apiInfoSubject = apiInfoSubject;
        _platformService = platformService;
        _solbeLioUpsellService = solbeLioUpsellService;
        _solbeLioProductService = solbeLioProductService;
        _defaultPaymentMethodTypeSubject = defaultPaymentMethodTypeSubject;
        GuestDataComponentViewModel = guestDataComponentViewModel;
        _genericPopupService = genericPopupService;

        CurrentOrder = currentOrder;
        _currentlyPlacedOrderSubject = currentlyPlacedOrderSubject;
        _disposable = new CompositeDisposable();
        _subsctiptionsDisposable = new CompositeDisposable();
        // Putting the per-visit set inside _disposable lets Dispose release any subscriptions left
        // over when the view model is disposed without disappearing first.
        _disposable.Add(_subsctiptionsDisposable);
        _disposable.Add(GuestDataComponentViewModel);

        IsRewardsEnabled = solbeLioInstanceSettings.IsRewardsEnabled;
        TipToSkipConfig = solbeLioInstanceSettings.TipToSkipConfig;
        RewardsCount = 0;

        StateChange = new Interaction<OrderSummaryPopupState, Unit>();
        // A cart with items or a promo code starts in the loading state, so the checkout buttons
        // stay disabled until the first recalculation finishes.
        IsLoading = ShouldRecalculate();

        TippingOptionSelector = new SolbeLioTippingOptionSelector(solbeLioInstanceSettings.TipConfig);
        // Checkout needs a finished recalculation; with no recalculated order, OnStateChanged
        // would have no totals to log.
        CheckoutCommand = new AsyncRelayCommand(OnCheckoutCommandAsync, () => IsLoading is false && RecalculatedOnlineOrder is not null);
        // Favourites are per member, so guests cannot toggle them, and a null item never reaches
        // the type switch.
        ToggleFavouriteCommand = new AsyncRelayCommand<INorratecCartItem?>(OnToggleFavouriteCommandAsync, cartItem => IsMemberLogged && cartItem is not null);
        IncreaseQuantityCommand = new RelayCommand<INorratecCartItem>(OnIncreaseQuantityCommand);
        DecreaseQuantityCommand = new RelayCommand<INorratecCartItem>(OnDecreaseQuantityCommand);
        ItemTappedCommand = new AsyncRelayCommand<INorratecCartItem>(OnItemTappedCommandAsync);
        StartOrderingCommand = new AsyncRelayCommand(OnStartOrderingCommandAsync);
        ChangeOrderTypeCommand = new AsyncRelayCommand(OnChangeOrderTypeCommandAsync);
        AddPromoCodeCommand = new AsyncRelayCommand(OnAddPromoCodeCommandAsync);
        RemovePromoCodeCommand = new AsyncRelayCommand(OnRemovePromoCodeCommandAsync);
        RemoveDiscountRewardCommand = new AsyncRelayCommand(OnRemoveDiscountRewardCommandAsync);
        OpenRewardsCommand = new AsyncRelayCommand(OnOpenRewardsCommandAsync);
        CheckoutGoBackCommand = new AsyncRelayCommand(OnCheckoutGoBackCommandAsync);
        AddPaymentMethodCommand = new AsyncRelayCommand(OnAddPaymentMethodCommandAsync);
        ChangePaymentMethodCommand = new AsyncRelayCommand(OnChangePaymentMethodCommandAsync);
        // CanSubmitOrder already returns false while loading; the extra IsLoading test keeps the
        // rule visible at the command.
        ConfirmAndPayCommand = new AsyncRelayCommand(
            OnConfirmAndPayCommandAsync,
            () => CanSubmitOrder && IsLoading is false);
        SelectRedeemDiscountDollarsCommand = new RelayCommand(OnSelectRedeemDiscountDollarsCommand);
        RedirectToSignUpCommand = new AsyncRelayCommand(OnRedirectToSignUpCommandAsync);
        UpsellSelectedCommand = new AsyncRelayCommand<SolbeLioUpsellProduct>(OnUpsellSelectedCommandAsync);
        ShowTopUpPopupCommand = new AsyncRelayCommand(OnShowTopUpPopupCommandAsync);
        RemoveItemDiscountRewardCommand = new AsyncRelayCommand<INorratecCartItem>(OnRemoveItemDiscountRewardCommandAsync);
        ChangeDeliveryAddressCommand = new AsyncRelayCommand(OnChangeDeliveryAddressCommandAsync);
        ToggleDiscountDollarsSelectedCommand = new RelayCommand(OnToggleDiscountDollarsSelectedCommand);

        // Must run in the constructor so the StateChange handler exists before any command calls
        // StateChange.Handle.
        SubscribeOneTimeToObservables();
    }

    public bool IsRewardsEnabled { get; }
    public SolbeLioCurrentOrder CurrentOrder { get; }
    public TipToSkipConfig TipToSkipConfig { get; }
    public SolbeLioTippingOptionSelector TippingOptionSelector { get; }
    public GuestDataComponentViewModel GuestDataComponentViewModel { get; }
    public Interaction<OrderSummaryPopupState, Unit> StateChange { get; }

    /// <summary>
    /// Checks run in order: a recalculation must be present and finished, then a payment method
    /// must be present unless none is required or points fully cover the order, then any selected
    /// discount-dollar amount must have validated, and finally the user must be logged in or have
    /// valid guest details.
    /// </summary>
    public bool CanSubmitOrder
    {
        get
        {
            if (IsLoading || RecalculatedOnlineOrder is null)
            {
                return false;
            }

            // For example, with 15 left to pay, points only partly available and no method chosen,
            // submission is blocked.
            if (IsPaymentMethodRequired && 
                PayByPointsAvailability != PayByPointsAvailability.Available && 
                SelectedPaymentMethod is null)
            {
                return false;
            }
            
            if (CurrentOrder.DiscountDollarsSelection.IsRedeemDiscountDollarsSelected &&
                CurrentOrder.DiscountDollarsSelection.DiscountDollarsValidationState != ValidationState.Success)
            {
                return false;
            }

            // Guests can submit only once the guest-data form reports itself valid; its IsValid
            // changes are relayed by a per-visit subscription.
            return IsMemberLogged || GuestDataComponentViewModel.IsValid;
        }
    }

    /// <summary>
    /// For example, with the tipping feature on and points selected but redemption not enabled,
    /// tipping is hidden; if points are not selected it shows.
    /// </summary>
    public bool IsTippingEnabled => _isTippingEnabled && (IsRedeemPointsEnabled || IsRedeemPointsSelected is false);
    /// <summary>
    /// With no recalculated order the lifted comparison is false. For example, 20 left and 20
    /// redeemed from the wallet needs no method, while 20 left and 15 redeemed does.
    /// </summary>
    public bool IsPaymentMethodRequired => RecalculatedOnlineOrder?.TotalLeftToPay > 0m 
        && (!IsRedeemPointsSelected || IsRedeemPointsEnabled)
        && RecalculatedOnlineOrder.TotalLeftToPay > RedeemedJalriLorBalance;

    /// <summary>
    /// The amount left after removing the selected tip must be positive, unless points are already
    /// selected. For example, 5 left with a 5 tip gives 0, so pay-by-points is off until selected.
    /// </summary>
    public bool IsPayByPointsEnabled => IsMemberLogged
        && _apiInfoSubject.Value.HasFeature(Feature.PayByPoints)
        && ((RecalculatedOnlineOrder?.TotalLeftToPay ?? decimal.Zero) - (TippingOptionSelector.SelectedTippingOption?.Amount ?? decimal.Zero) > decimal.Zero
            || IsRedeemPointsSelected);

    /// <summary>
    /// Needs both pay-by-points and the API's points-redemption switch.
    /// </summary>
    public bool IsRedeemPointsEnabled => IsPayByPointsEnabled && _apiInfoSubject.Value.IsRedeemPointsEnabled();
    public bool IsJalriLorEnabled => IsMemberLogged && _apiInfoSubject.Value.HasFeature(Feature.JalriLor);
    /// <summary>
    /// The wallet can only be used while something remains to pay; a missing order or a zero amount
    /// disables it.
    /// </summary>
    public bool IsJalriLorRedemptionEnabled => IsJalriLorEnabled && RecalculatedOnlineOrder?.TotalLeftToPay > 0m;
    /// <summary>
    /// Needs both the discount-dollar feature and discount information from the latest
    /// recalculation.
    /// </summary>
    public bool IsDiscountDollarsEnabled => RecalculatedOnlineOrder?.AvailableDiscountsInfo != null && _isDiscountDollarsEnabled;

    /// <summary>
    /// Recomputed on every read from the latest recalculation and member; it has no field of its
    /// own.
    /// </summary>
    public PayByPointsAvailability PayByPointsAvailability => GetPayByPointsAvailability();
    public int DefaultPickupTime => CurrentOrder.GetDefaultPickupTime();

    /// <summary>
    /// Counts only surcharges that carry a delivery provider, so other surcharges never appear in
    /// this total; with no recalculation it is zero.
    /// </summary>
    public decimal DeliveryTotal
    {
        get
        {
            if (RecalculatedOnlineOrder is null)
            {
                return decimal.Zero;
            }

            return RecalculatedOnlineOrder.Surcharges
                .Where(surcharge => surcharge.DeliveryProvider is not null)
                .Sum(surcharge => surcharge.AmountApplied);
        }
    }

    /// <summary>
    /// The notification is needed because IsPayByPointsEnabled reads this flag; a separate
    /// per-visit subscription to this property starts the points recalculation.
    /// </summary>
    public bool IsRedeemPointsSelected
    {
        get => _isRedeemPointsSelected;
        set => this.SetProperty(ref _isRedeemPointsSelected, value, () => OnPropertyChanged(nameof(IsPayByPointsEnabled)));
    }

    public bool IsJalriLorPaymentSelected
    {
        get => _isJalriLorPaymentSelected;
        // The handler recomputes the wallet amount and reapplies the payment method each time the
        // choice flips.
        set => this.SetProperty(ref _isJalriLorPaymentSelected, value, () => OnJalriLorPaymentSelectedChanged(value));
    }

    public int RewardsCount
    {
        get => _rewardsCount;
        private set => this.SetProperty(ref _rewardsCount, value);
    }

    /// <summary>
    /// Assignments always record the request in _internalSelectedPaymentMethod, then store null
    /// when no payment is required. For example, with 0 left to pay, choosing a card records it
    /// internally but exposes null.
    /// </summary>
    public ISolbeLioPaymentMethod? SelectedPaymentMethod
    {
        get => _selectedPaymentMethod;
        private set
        {
            _internalSelectedPaymentMethod = value;
            if (!IsPaymentMethodRequired)
            {
                value = null;
            }

            this.SetProperty(ref _selectedPaymentMethod, value, OnSelectedPaymentMethodChanged);
        }
    }

    /// <summary>
    /// These five dependent properties all test membership, so each is notified when login state
    /// changes.
    /// </summary>
    public bool IsMemberLogged
    {
        get => _isMemberLogged;
        private set => this.SetProperty(ref _isMemberLogged, value, () =>
        {
            OnPropertyChanged(nameof(IsPayByPointsEnabled));
            OnPropertyChanged(nameof(IsRedeemPointsEnabled));
            OnPropertyChanged(nameof(IsJalriLorEnabled));
            OnPropertyChanged(nameof(IsJalriLorRedemptionEnabled));
            OnPropertyChanged(nameof(IsDiscountDollarsEnabled));
        });
    }

    public SolbeLioMember? Member
    {
        get => _member;
        private set => this.SetProperty(ref _member, value);
    }

    /// <summary>
    /// Only set through the StateChange interaction handler; entering Checkout triggers analytics
    /// and the points toaster.
    /// </summary>
    public OrderSummaryPopupState State
    {
        get => _state;
        private set => this.SetProperty(ref _state, value, OnStateChanged);
    }

    public bool IsLoading
    {
        get => _isLoading;
        private set => this.SetProperty(ref _isLoading, value, () => OnPropertyChanged(nameof(CanSubmitOrder)));
    }

    public bool IsSubmittingOrder
    {
        get => _isSubmittingOrder;
        // Submitting also sets loading, which disables both submission commands and keeps
        // CanSubmitOrder false for the whole call.
        private set => this.SetProperty(ref _isSubmittingOrder, value, () => IsLoading = value);
    }

    /// <summary>
    /// Every assignment, including null, runs OnRecalculatedOnlineOrderChanged, which notifies
    /// dependants and reapplies payment and wallet values.
    /// </summary>
    public OnlineOrderBusinessModel? RecalculatedOnlineOrder
    {
        get => _recalculatedOnlineOrder;
        private set => this.SetProperty(ref _recalculatedOnlineOrder, value, OnRecalculatedOnlineOrderChanged);
    }

    public bool IsDiscountDollarsConfigured
    {
        get => _isDiscountDollarsConfigured;
        private set => this.SetProperty(ref _isDiscountDollarsConfigured, value);
    }

    public decimal FutureDiscountDollarsPoints
    {
        get => _futureDiscountDollarsPoints;
        private set => this.SetProperty(ref _futureDiscountDollarsPoints, value);
    }

    public decimal FutureDiscountDollarsValue
    {
        get => _futureDiscountDollarsValue;
        private set => this.SetProperty(ref _futureDiscountDollarsValue, value);
    }

    /// <summary>
    /// Replaced by UpdateUpsellsAsync when the server's list changes, and reduced by
    /// OnUpsellSelectedCommandAsync when an offered product is added.
    /// </summary>
    public IEnumerable<SolbeLioUpsellProduct> RecommendedUpsells
    {
        get => _recommendedUpsells;
        set => this.SetProperty(ref _recommendedUpsells, value);
    }

    public DeliverableAction DeliverableAction
    {
        get => _deliverableAction;
        set => this.SetProperty(ref _deliverableAction, value);
    }
    
    public string? DropOffInstructions
    {
        get => _dropOffInstructions;
        set => this.SetProperty(ref _dropOffInstructions, value);
    }

    public decimal RedeemedJalriLorBalance
    {
        get => _redeemedJalriLorBalance;
        set => this.SetProperty(ref _redeemedJalriLorBalance, value);
    }

    public ICommand CheckoutCommand { get; }
    public ICommand ToggleFavouriteCommand { get; }
    public ICommand ItemTappedCommand { get; }
    public ICommand StartOrderingCommand { get; }
    public ICommand IncreaseQuantityCommand { get; }
    public ICommand DecreaseQuantityCommand { get; }
    public ICommand ChangeOrderTypeCommand { get; }
    public ICommand AddPromoCodeCommand { get; }
    public ICommand RemovePromoCodeCommand { get; }
    public ICommand RemoveDiscountRewardCommand { get; }
    public ICommand OpenRewardsCommand { get; }
    public ICommand CheckoutGoBackCommand { get; }
    public ICommand AddPaymentMethodCommand { get; }
    public ICommand ChangePaymentMethodCommand { get; }
    public ICommand ConfirmAndPayCommand { get; }
    public ICommand SelectRedeemDiscountDollarsCommand { get; }
    public ICommand RedirectToSignUpCommand { get; }
    public ICommand UpsellSelectedCommand { get; }
    public ICommand ShowTopUpPopupCommand { get; }
    public ICommand RemoveItemDiscountRewardCommand { get; }
    public ICommand ChangeDeliveryAddressCommand { get; }
    public ICommand ToggleDiscountDollarsSelectedCommand { get; }

    /// <summary>
    /// Closing is blocked while an order is being submitted; OnConfirmAndPayCommandAsync clears
    /// IsSubmittingOrder before calling this so its own close goes through.
    /// </summary>
    protected override void OnClosePopupCommand()
    {
        if (IsSubmittingOrder)
        {
            return;
        }

        base.OnClosePopupCommand();
    }

    /// <summary>
    /// Subscriptions are attached on every appearance, even with no order set, so Clean must run on
    /// each disappearance to avoid duplicates.
    /// </summary>
    public async Task OnAppearedAsync()
    {
        SubscribeToObservables();

        if (CurrentOrder.IsSet is false)
        {
            return;
        }

        // Logs a cart-view event with the cart total, currency and items tagged with the location
        // number.
        _mitarelAnalyticsService.LogEvent(new ViewCartMitarelAnalyticsEvent(
            CurrentOrder.Cart.TotalPrice,
            _solbeLioInstanceSettings.CurrencyCode,
            CurrentOrder.Cart.Items.ToNorratecAnalyticsEventItemModel(CurrentOrder.Location.LocationNo)));

        // Drop-off instructions start from the saved delivery address and are written into the
        // order's delivery details only at submission.
        DropOffInstructions = CurrentOrder.DeliveryAddress?.ExtraDropOffInstructions;
        await RecalculateOrderAsync(_cancellationToken);
    }

    /// <summary>
    /// The return to Cart state is started without awaiting, so Clean may run before it completes.
    /// </summary>
    public void OnDisappearing()
    {
        _asyncHelper.FireTaskAndForget(OnCheckoutGoBackCommandAsync, AsyncMode.ShortRunning);
        Clean();
    }

    /// <summary>
    /// Runs once per instance. The state handler is the only writer of State, and the API-info
    /// callback refreshes the feature flags that gate tipping and discount dollars.
    /// </summary>
    private void SubscribeOneTimeToObservables()
    {
        StateChange.RegisterHandler(interaction =>
        {
            State = interaction.Input;
            interaction.SetOutput(Unit.Default);
        }).DisposeWith(_disposable);

        _apiInfoSubject.Subscribe(apiInfo =>
        {
            _isTippingEnabled = apiInfo.HasFeature(Feature.Tipping);
            _isDiscountDollarsEnabled = apiInfo.HasFeature(Feature.DiscountDollars);
        }).DisposeWith(_disposable);
    }

    /// <summary>
    /// Attaches the per-visit pipelines, which go into _subsctiptionsDisposable so Clean can drop
    /// them all at once.
    /// </summary>
    private void SubscribeToObservables()
    {
        _solbeLioAppSettingsService
            .GetAppSettings(_cancellationToken)
            .Where(appSettings => appSettings != null)
            .Subscribe(appSettings =>
            {
                // Discount dollars count as configured only when the feature is on and the app
                // settings carry default discount-dollar settings.
                IsDiscountDollarsConfigured = _isDiscountDollarsEnabled && appSettings.DefaultDiscountDollarsSettings != null;
            }).DisposeWith(_subsctiptionsDisposable);

        // Repeated member values are filtered out, so a value identical to the previous one does
        // not reload the default payment method.
        _solbeLioMemberSubject
            .DistinctUntilChanged()
            .SubscribeTask((member, _) => OnMemberUpdatedAsync(member))
            .DisposeWith(_subsctiptionsDisposable);

        // Marks cart products already in the member's favourites; favourite state does not trigger
        // recalculation.
        _favouriteProductsSubject.Subscribe(favouriteProducts =>
        {
            CurrentOrder.Cart.Items
                .OfType<SolbeLioProduct>()
                .TrySetFavouriteProducts(favouriteProducts);
        }).DisposeWith(_subsctiptionsDisposable);

        _favouriteMenuFlowsSubject.Subscribe(favouriteMenuFlows =>
        {
            CurrentOrder.Cart.Items
                .OfType<SolbeLioMenuFlow>()
                .TrySetFavouriteMenuFlows(favouriteMenuFlows);
        }).DisposeWith(_subsctiptionsDisposable);

        // Every cart change leads to a recalculation through OnCartChangedAsync unless an order is
        // being submitted.
        CurrentOrder.Cart.CartChangedObservable
            .SubscribeTask(OnCartChangedAsync, _cancellationToken)
            .DisposeWith(_subsctiptionsDisposable);

        // Null selections are ignored, so the current method can only be replaced, not cleared,
        // from this stream.
        _selectedPaymentMethodSubject
            .Where(paymentMethod => paymentMethod != null)
            .Subscribe(OnAnotherPaymentMethodSelected)
            .DisposeWith(_subsctiptionsDisposable);

        _solbeLioRewardsService
            .ObserveActiveRewards(_cancellationToken, false)
            .Subscribe(rewards =>
            {
                RewardsCount = rewards.Count;
            })
            .DisposeWith(_subsctiptionsDisposable);

        // Turns each change of the points flag into a recalculation with or without points
        // redemption.
        this.GetPropertyChangedObservable(nameof(IsRedeemPointsSelected))
            .Select(_ => IsRedeemPointsSelected)
            .SubscribeTask(OnRedeemPointsSelectedChangedAsync)
            .DisposeWith(_subsctiptionsDisposable);

        GuestDataComponentViewModel.GetPropertyChangedObservable(nameof(GuestDataComponentViewModel.IsValid))
            .Subscribe(_ =>
            {
                OnPropertyChanged(nameof(CanSubmitOrder));
            })
            .DisposeWith(_subsctiptionsDisposable);

        // Tip changes are collapsed and throttled by 500 ms, so quick taps through tip options
        // cause one recalculation for the last value.
        if (_isTippingEnabled)
        {
            CurrentOrder.GetPropertyChangedObservable(nameof(CurrentOrder.TipValue))
                .Select(_ => CurrentOrder.TipValue)
                .DistinctUntilChanged()
                .Throttle(TimeSpan.FromMilliseconds(500))
                .SubscribeTask((_, ct) => RecalculateOrderAsync(ct), _cancellationToken)
                .DisposeWith(_subsctiptionsDisposable);
        }

        if (_isDiscountDollarsEnabled)
        {
            // Amount edits apply only while redemption is selected; they set loading and validate
            // right away so the UI reacts, then wait 500 ms of quiet before recalculating.
            // Toggling selection maps to the amount or zero, validates and recalculates without
            // delay, so turning redemption off recalculates with nothing applied.
            Observable.Merge(
                CurrentOrder.DiscountDollarsSelection.GetPropertyChangedObservable(nameof(DiscountDollarsSelectionModel.DiscountDollarsValue))
                    .Where(_ => CurrentOrder.DiscountDollarsSelection.IsRedeemDiscountDollarsSelected)
                    .Select(_ => CurrentOrder.DiscountDollarsSelection.DiscountDollarsValue)
                    .DistinctUntilChanged()
                    .Do(_ =>
                    {
                        IsLoading = true;
                        ValidateDiscountDollarsValue();
                    })
                    .Throttle(TimeSpan.FromMilliseconds(500)),
                CurrentOrder.DiscountDollarsSelection.GetPropertyChangedObservable(nameof(DiscountDollarsSelectionModel.IsRedeemDiscountDollarsSelected))
                    .Select(_ =>
                        CurrentOrder.DiscountDollarsSelection.IsRedeemDiscountDollarsSelected
                            ? CurrentOrder.DiscountDollarsSelection.DiscountDollarsValue
                            : decimal.Zero)
                    .DistinctUntilChanged()
                    .Do(_ => ValidateDiscountDollarsValue()))
                .SubscribeTask((_, ct) => RecalculateOrderAsync(ct), _cancellationToken)
                .DisposeWith(_subsctiptionsDisposable);
        }
    }

    /// <summary>
    /// Clearing selection resets the state to NotValidated. Otherwise the amount is an error if
    /// negative, above the member's balance, or above the order's discountable total. For example,
    /// balance 10, discountable 8 and amount 9 gives Error; amount 8 gives Success. While selected,
    /// Member and the order's discount-dollar information must be present.
    /// </summary>
    private void ValidateDiscountDollarsValue()
    {
        if (CurrentOrder.DiscountDollarsSelection.IsRedeemDiscountDollarsSelected is false)
        {
            CurrentOrder.DiscountDollarsSelection.DiscountDollarsValidationState = ValidationState.NotValidated;
            return;
        }

        CurrentOrder.DiscountDollarsSelection.DiscountDollarsValidationState =
            (CurrentOrder.DiscountDollarsSelection.DiscountDollarsValue < decimal.Zero ||
             Member!.DiscountDollars.Balance < CurrentOrder.DiscountDollarsSelection.DiscountDollarsValue ||
             CurrentOrder.DiscountDollarsSelection.DiscountDollarsValue > RecalculatedOnlineOrder!.AvailableDiscountsInfo!.DiscountDollars!.TotalDiscountableAmount)
                ? ValidationState.Error
                : ValidationState.Success;
    }

    /// <summary>
    /// Flipping the flag emits through the discount-dollar pipeline, which validates and
    /// recalculates.
    /// </summary>
    private void OnSelectRedeemDiscountDollarsCommand()
    {
        CurrentOrder.DiscountDollarsSelection.IsRedeemDiscountDollarsSelected = !CurrentOrder.DiscountDollarsSelection.IsRedeemDiscountDollarsSelected;
    }

    /// <summary>
    /// Does nothing while submitting or when already on the Cart state.
    /// </summary>
    private async Task OnCheckoutGoBackCommandAsync()
    {
        if (IsSubmittingOrder || State == OrderSummaryPopupState.Cart)
        {
            return;
        }

        await StateChange.Handle(OrderSummaryPopupState.Cart);
    }

    private async Task OnOpenRewardsCommandAsync()
    {
        await _popupService.ShowPopupAsync<RewardsListViewModel>();
    }

    private async Task OnStartOrderingCommandAsync()
    {
        OnClosePopupCommand();
        await _navigationService.NavigateToAsync<OrderViewModel>();
    }

    /// <summary>
    /// Guests choose between signing up (Accept), logging in (Decline), or continuing as guest
    /// (Details); the first two close this popup before opening the login popup, and any other
    /// result leaves the popup as it is.
    /// </summary>
    private async Task OnCheckoutCommandAsync()
    {
        if (IsMemberLogged is false)
        {
            switch (await _genericPopupService.ShowGenericPopupAsync(GenericPopupType.CheckOutAsGuest))
            {
                case GenericPopupResult.Accept:
                    OnClosePopupCommand();
                    await _popupService.ShowPopupAsync<LogInSignUpViewModel,
                        LogInSignUpNavigationModel>(new LogInSignUpNavigationModel(LogInSignUpTab.SignUp));
                    break;
                case GenericPopupResult.Decline:
                    OnClosePopupCommand();
                    await _popupService.ShowPopupAsync<LogInSignUpViewModel,
                        LogInSignUpNavigationModel>(new LogInSignUpNavigationModel(LogInSignUpTab.LogIn));
                    break;
                case GenericPopupResult.Details:
                    await StateChange.Handle(OrderSummaryPopupState.Checkout);
                    break;
            }
        }
        else
        {
            await StateChange.Handle(OrderSummaryPopupState.Checkout);
        }
    }

    /// <summary>
    /// Also publishes the chosen method's type so it becomes the default type.
    /// </summary>
    private void OnAnotherPaymentMethodSelected(ISolbeLioPaymentMethod newSelectedPaymentMethod)
    {
        SelectedPaymentMethod = newSelectedPaymentMethod;
        _defaultPaymentMethodTypeSubject.OnNext(new DefaultPaymentMethodType(newSelectedPaymentMethod.Type));
    }

    /// <summary>
    /// Cart changes during submission are ignored. Otherwise a newly added item gets its favourite
    /// flag, and both points and discount-dollar redemptions are cleared before recalculating.
    /// Those resets also emit through their own pipelines.
    /// </summary>
    private async Task OnCartChangedAsync(ICartChangedArgs cartChangedArgs, CancellationToken cancellationToken)
    {
        if (IsSubmittingOrder)
        {
            return;
        }

        if (cartChangedArgs is CartItemAddedArgs args)
        {
            OnCartItemAdded(args.AddedItem);
        }

        CurrentOrder.DiscountDollarsSelection.IsRedeemDiscountDollarsSelected = false;
        IsRedeemPointsSelected = false;
        await RecalculateOrderAsync(cancellationToken);
    }

    /// <summary>
    /// Only entering Checkout matters; the event is built from the recalculated order, which
    /// CheckoutCommand requires to exist.
    /// </summary>
    private void OnStateChanged()
    {
        if (State != OrderSummaryPopupState.Checkout)
        {
            return;
        }

        _mitarelAnalyticsService.LogEvent(RecalculatedOnlineOrder!.ToBeginCheckoutMitarelAnalyticsEvent(_solbeLioInstanceSettings.CurrencyCode));
        TryShowPayByPointsErrorToaster();
    }

    /// <summary>
    /// With pay-by-points off, the answer is Unavailable. Otherwise it looks at per-item points
    /// costs. If every cost is missing, it is Unavailable. If some are missing, it is
    /// SomeItemsUnavailable. If none are missing, a redeemable balance below the points cost gives
    /// AvailableWithInsufficientFunds. For example, costs [5, 3] with a cost of 120 against a
    /// balance of 100 give AvailableWithInsufficientFunds. An empty list counts as no missing cost
    /// and goes to the balance check.
    /// </summary>
    private PayByPointsAvailability GetPayByPointsAvailability()
    {
        if (IsPayByPointsEnabled is false)
        {
            return PayByPointsAvailability.Unavailable;
        }

        var (anyPriceNull, allPricesNull) = GetItemsPointsNullCheckValues();
        switch (anyPriceNull)
        {
            case true when allPricesNull:
                return PayByPointsAvailability.Unavailable;
            case true:
                return PayByPointsAvailability.SomeItemsUnavailable;
            case false when Member!.BalanceModel.RedeemablePoints < (RecalculatedOnlineOrder?.PointsCalculationResult?.PointsCost?.Points ?? decimal.Zero):
                return PayByPointsAvailability.AvailableWithInsufficientFunds;
            default:
                return PayByPointsAvailability.Available;
        }
    }

    /// <summary>
    /// Member, login state and every member-dependent flag are refreshed before the default payment
    /// method is loaded and run through the SelectedPaymentMethod setter.
    /// </summary>
    private async Task OnMemberUpdatedAsync(SolbeLioMember? member)
    {
        Member = member;
        IsMemberLogged = member.IsMemberLogged();
        OnPropertyChanged(nameof(PayByPointsAvailability));
        OnPropertyChanged(nameof(IsPayByPointsEnabled));
        OnPropertyChanged(nameof(IsJalriLorEnabled));
        OnPropertyChanged(nameof(IsJalriLorRedemptionEnabled));

        SelectedPaymentMethod = await _solbeLioPaymentService.GetDefaultPaymentMethodAsync();
    }

    /// <summary>
    /// Returns without changes when no order is set. An empty cart with no promo code clears the
    /// order and upsells. Otherwise it recalculates, passing any validated discount-dollar amount,
    /// and then applies points if selected. After each await a cancelled token stops the method
    /// before any state is written.
    /// </summary>
    private async Task RecalculateOrderAsync(CancellationToken cancellationToken)
    {
        if (CurrentOrder.IsSet is false)
        {
            return;
        }

        if (ShouldRecalculate() is false)
        {
            RecalculatedOnlineOrder = null;
            RecommendedUpsells = Enumerable.Empty<SolbeLioUpsellProduct>();
            IsLoading = false;
            return;
        }

        IsLoading = true;
        var result = await _solbeLioOrderingService.RecalculateOnlineOrderAsync(TryRedeemDiscountDollars());

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // Points are requested as the maximum points payment on top of the fresh recalculation, so
        // the two results never mix.
        if (IsRedeemPointsSelected && IsRedeemPointsEnabled)
        {
            result = await _solbeLioPaymentService.RequestPointsRedemptionAsync(
                new RequestPointsRedemptionRequest(result, RequestedPointsPaymentType.MaxPointsPayment));
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        IsLoading = false;

        // A failed recalculation clears the order and recommendations, which disables checkout,
        // and shows a generic error without waiting for it.
        if (result is null)
        {
            RecalculatedOnlineOrder = null;
            RecommendedUpsells = Enumerable.Empty<SolbeLioUpsellProduct>();
            _asyncHelper.FireTaskAndForget(
                () => _notificationToasterManager.ShowNotificationAsync(
                    ToasterState.Error,
                    TextResources.GenericErrorText,
                    type: NotificationToasterType.Popup),
                AsyncMode.NoContextNoAwait);
            return;
        }

        RecalculatedOnlineOrder = result;
        // Discount-dollar values are only refreshed when the feature is on and the server returned
        // discount information.
        if (IsDiscountDollarsEnabled)
        {
            UpdateDiscountDollarsValues(result);
        }

        // Upsells are refreshed last so they match the order just stored.
        await RecalculateUpsellsAsync(cancellationToken);
    }

    /// <summary>
    /// An empty cart with no promo code has nothing to recalculate.
    /// </summary>
    private bool ShouldRecalculate()
    {
        return CurrentOrder.Cart.TotalCount > 0 || CurrentOrder.PromoCode is not null;
    }

    /// <summary>
    /// Cart products are paired with server items by position, up to the shorter list. A product
    /// that was validated and that the server now rejects has its result cleared rather than set to
    /// the rejection. For example, a validated product now rejected becomes null and, having an
    /// upsell menu flow id, is removed without a toast.
    /// </summary>
    private async Task RecalculateUpsellsAsync(CancellationToken cancellationToken)
    {
        foreach (var (product, onlineOrderItemModel) in CurrentOrder.Cart.Items
                     .OfType<SolbeLioProduct>()
                     .Where(_ => RecalculatedOnlineOrder is not null)
                     .Zip(RecalculatedOnlineOrder!.Items))
        {
            if (product.UpsellValidationResult == MenuFlowUpsellValidationResult.UpsellValidated &&
                onlineOrderItemModel.UpsellValidationResult == MenuFlowUpsellValidationResult.CannotActivateUpsell)
            {
                product.UpsellValidationResult = null;
                continue;
            }

            product.UpsellValidationResult = onlineOrderItemModel.UpsellValidationResult;
            product.UpsellPrice = onlineOrderItemModel.UpsellPrice;
        }

        // An upsell is in error if the server rejected it, or if it has no result but still
        // belongs to an upsell menu flow.
        var cartUpsellsWithErrors = CurrentOrder.Cart.Items
            .OfType<SolbeLioProduct>()
            .Where(product => product is { UpsellValidationResult: MenuFlowUpsellValidationResult.CannotActivateUpsell } or { UpsellValidationResult: null, UpsellMenuFlowId: not null })
            .ToList();

        // Removing items changes the cart, which starts a new recalculation, so recommendations
        // are not refreshed on this pass.
        if (cartUpsellsWithErrors.Any())
        {
            foreach (var item in cartUpsellsWithErrors)
            {
                CurrentOrder.Cart.Remove(item);
            }

            // The toast shows only when the server turned down a removed item; one that was valid
            // and lost its offer (its result cleared above) goes without it.
            if (cartUpsellsWithErrors.Exists(product => product is { UpsellValidationResult: MenuFlowUpsellValidationResult.CannotActivateUpsell }))
            {
                await _notificationToasterManager.ShowNotificationAsync(
                    ToasterState.Error,
                    TextResources.CheckoutPlacingOrderErrorText,
                    type: NotificationToasterType.Popup);
            }

            return;
        }

        await UpdateUpsellsAsync(cancellationToken);
    }

    /// <summary>
    /// The new list is compared to the current one by upsell product, in order; only a difference
    /// replaces the list and reloads product details, so identical results cause no UI update.
    /// </summary>
    private async Task UpdateUpsellsAsync(CancellationToken cancellationToken)
    {
        var cartUpsells = (await _solbeLioUpsellService.GetMenuFlowUpsellsAsync(RecalculatedOnlineOrder!, _cancellationToken))
            .ToList();

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        if (cartUpsells
                .Select(newUpsell => newUpsell.NorratecUpsellProduct)
                .SequenceEqual(RecommendedUpsells.Select(oldUpsell => oldUpsell.NorratecUpsellProduct)) is false)
        {
            RecommendedUpsells = cartUpsells.ToList();
            await PreloadUpsellProductsAsync();
        }
    }

    /// <summary>
    /// Products are fetched with no cancellation so a pending upsell selection can still await
    /// them. Each recommendation is expected to match a fetched product by id, since First throws
    /// when none does.
    /// </summary>
    private async Task PreloadUpsellProductsAsync()
    {
        _getUpsellProductsTask = _solbeLioProductService
            .GetProductsWithIngredientsAsync(CurrentOrder.Location.LocationNo, RecommendedUpsells, CancellationToken.None);
        var upsellProducts = await _getUpsellProductsTask;
        foreach (var upsell in RecommendedUpsells)
        {
            var product = upsellProducts!.First(product => upsell.NorratecUpsellProduct.ProductId == product.Id);
            upsell.FriendlyText = FormatUpsellText(upsell.NorratecUpsellProduct.PromptText, product.Name, upsell.NorratecUpsellProduct.Price);
        }
    }

    /// <summary>
    /// Substitutes the product name and the formatted price into the prompt's two placeholders;
    /// text lacking a placeholder is returned unchanged for that part.
    /// </summary>
    private static string FormatUpsellText(string text, string name, decimal price)
    {
        return text
            .Replace(TextResources.UpsellProductNamePlaceholder, name)
            .Replace(TextResources.UpsellPricePlaceholder, string.Format(TextResources.PriceFormattedText, price));
    }

    /// <summary>
    /// Without a logged member, member discount dollars or order discount info, only the accrual
    /// points are shown when the server returned them. Otherwise the suggested amount is reset
    /// first, and future values are left alone while redemption is selected.
    /// </summary>
    private void UpdateDiscountDollarsValues(OnlineOrderBusinessModel recalculatedOnlineOrder)
    {
        if (IsMemberLogged == false || Member!.DiscountDollars is null || recalculatedOnlineOrder.AvailableDiscountsInfo is null)
        {
            if (recalculatedOnlineOrder.PointsToBeAccruedCalculationResult.PointsToBeAccrued is decimal futurePoints)
            {
                FutureDiscountDollarsPoints = futurePoints;
            }
            return;
        }

        SetDiscountDollarsInitialValue(recalculatedOnlineOrder.AvailableDiscountsInfo.DiscountDollars!.TotalDiscountableAmount);

        if (CurrentOrder.DiscountDollarsSelection.IsRedeemDiscountDollarsSelected)
        {
            return;
        }

        var pointsToBeAccruedCalculationResult = recalculatedOnlineOrder.PointsToBeAccruedCalculationResult;

        // The server's accrual figure is used only when its status is Success; otherwise the
        // member's current points and balance are shown.
        if (pointsToBeAccruedCalculationResult is { PointsToAccrueCalculationStatus: OptionalProcessorCalculationStatus.Success } &&
            pointsToBeAccruedCalculationResult.PointsToBeAccrued is not null)
        {
            // refresh all calculated values after recalculation from server 
            var calculatedValues = Member.DiscountDollars.CalculateFutureDiscountDollarValues(pointsToBeAccruedCalculationResult.PointsToBeAccrued.Value);
            FutureDiscountDollarsPoints = calculatedValues.Points;
            FutureDiscountDollarsValue = calculatedValues.DiscountDollars;
        }
        else
        {
            FutureDiscountDollarsPoints = Member!.DiscountDollars.AccrualInfo.Points;
            FutureDiscountDollarsValue = Member!.DiscountDollars.Balance;
        }
    }

    /// <summary>
    /// The suggested amount is derived from the order's discountable total and is written only when
    /// it differs and redemption is off. Because the amount pipeline ignores changes while
    /// redemption is off, this causes no recalculation.
    /// </summary>
    private void SetDiscountDollarsInitialValue(decimal total)
    {
        var initialValue = Member!.DiscountDollars!.CalculateDiscountDollarsInitialValue(total);

        if (initialValue == CurrentOrder.DiscountDollarsSelection.DiscountDollarsValue ||
            CurrentOrder.DiscountDollarsSelection.IsRedeemDiscountDollarsSelected)
        {
            return;
        }

        CurrentOrder.DiscountDollarsSelection.IsRedeemDiscountDollarsSelected = false;
        CurrentOrder.DiscountDollarsSelection.DiscountDollarsValue = initialValue;
    }

    /// <summary>
    /// Only a selected and validated amount is sent; anything else sends zero, so an invalid entry
    /// never reaches the server.
    /// </summary>
    private decimal TryRedeemDiscountDollars()
    {
        return CurrentOrder.DiscountDollarsSelection.IsRedeemDiscountDollarsSelected &&
               CurrentOrder.DiscountDollarsSelection.DiscountDollarsValidationState == ValidationState.Success
            ? CurrentOrder.DiscountDollarsSelection.DiscountDollarsValue
            : decimal.Zero;
    }

    /// <summary>
    /// New items get their favourite flag from the subjects' current values; rewards need nothing,
    /// and any other type, including null, throws.
    /// </summary>
    private void OnCartItemAdded(INorratecCartItem cartItem)
    {
        switch (cartItem)
        {
            case SolbeLioProduct product:
                new[] { product }.TrySetFavouriteProducts(_favouriteProductsSubject.Value);
                break;
            case SolbeLioMenuFlow menuFlow:
                new[] { menuFlow }.TrySetFavouriteMenuFlows(_favouriteMenuFlowsSubject.Value);
                break;
            case NorratecMenuFlowReward:
                // Nothing to do
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(cartItem), cartItem, $"{cartItem?.GetType().FullName ?? "null"} is not supported.");
        }
    }

    /// <summary>
    /// Opens the matching edit popup for products, menu flows and menu-flow rewards; any other
    /// type, including null, throws.
    /// </summary>
    private async Task OnItemTappedCommandAsync(INorratecCartItem? cartItem)
    {
        switch (cartItem)
        {
            case SolbeLioProduct product:
                await _popupService.ShowPopupAsync<ProductViewModel, ProductNavigationModel>(
                    new ProductNavigationModel(product, ItemPopupMode.Edit));
                break;
            case SolbeLioMenuFlow menuFlow:
                await _popupService.ShowPopupAsync<MenuFlowViewModel, MenuFlowNavigationModel, MenuFlowResultModel>(
                    new MenuFlowNavigationModel(menuFlow, ItemPopupMode.Edit));
                break;
            case NorratecMenuFlowReward menuFlowReward:
                await _popupService.ShowPopupAsync<RewardMenuFlowViewModel, RewardMenuFlowPopupNavigationModel, MenuFlowResultModel>(
                    new RewardMenuFlowPopupNavigationModel(menuFlowReward, ItemPopupMode.Edit));
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(cartItem), cartItem, $"{cartItem?.GetType().Name ?? "null"} is not supported.");
        }
    }

    /// <summary>
    /// Only products and menu flows can be favourites; rewards or other types throw.
    /// </summary>
    private async Task OnToggleFavouriteCommandAsync(INorratecCartItem? cartItem)
    {
        switch (cartItem)
        {
            case SolbeLioProduct product:
                await _productService.ToggleProductFavouriteAsync(product);
                break;
            case SolbeLioMenuFlow menuFlow:
                await _menuFlowService.ToggleMenuFlowFavouriteAsync(menuFlow);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(cartItem), cartItem, $"{cartItem?.GetType().Name ?? "null"} is not supported.");
        }
    }

    /// <summary>
    /// The popup closes only when the order configuration helper reports that a new order was
    /// started.
    /// </summary>
    private async Task OnChangeOrderTypeCommandAsync()
    {
        if (await _orderConfigHelper.StartOrderAsync(new OrderConfigModel(CurrentOrder.Location, CurrentOrder.OrderType?.Id)))
        {
            OnClosePopupCommand();
        }
    }

    /// <summary>
    /// Quantity above 1 drops by one; at 1 the item is removed together with any upsell tied to it.
    /// For example 2 becomes 1, and 1 removes the item.
    /// </summary>
    private void OnDecreaseQuantityCommand(INorratecCartItem? cartItem)
    {
        if (cartItem!.Quantity > 1)
        {
            cartItem.Quantity--;
        }
        else
        {
            CurrentOrder.Cart.Remove(cartItem);
            CurrentOrder.Cart.TryRemoveUpsell(cartItem);
        }
    }

    /// <summary>
    /// Warns only in Checkout with points selected when at least one item has no points cost; the
    /// toast is not awaited.
    /// </summary>
    private void TryShowPayByPointsErrorToaster()
    {
        if (State != OrderSummaryPopupState.Checkout || IsRedeemPointsSelected is false)
        {
            return;
        }

        var (anyPointsAreNull, _) = GetItemsPointsNullCheckValues();

        if (anyPointsAreNull is false)
        {
            return;
        }

        _asyncHelper.FireTaskAndForget(() => _notificationToasterManager
            .ShowNotificationAsync(ToasterState.Error, TextResources.CheckoutCannotPayByPointsText, 
                type: NotificationToasterType.Popup), AsyncMode.ShortRunning);
    }

    /// <summary>
    /// Gathers points costs from order items and from items inside menu-flow activations. For
    /// example, costs [null, 4] give (true, false), while an empty or missing order gives (false,
    /// true).
    /// </summary>
    private (bool AnyPriceIsNull, bool AllPricesAreNull) GetItemsPointsNullCheckValues()
    {
        var prices = RecalculatedOnlineOrder?.Items
            .Select(item => item.PointsCost)
            .Concat(RecalculatedOnlineOrder?.MenuFlowActivations
                .SelectMany(menuFlowActivation => menuFlowActivation.MenuFlowItems
                    .Select(item => item.PointsCost)) ?? Enumerable.Empty<PointsCost?>()) ?? Enumerable.Empty<PointsCost>();

        bool anyPriceIsNull = false, allPricesAreNull = true;

        foreach (var price in prices)
        {
            if (price is null)
            {
                anyPriceIsNull = true;
            }
            else
            {
                allPricesAreNull = false;
            }
        }

        return (anyPriceIsNull, allPricesAreNull);
    }

    /// <summary>
    /// A null result means the promo popup was dismissed, so nothing changes.
    /// </summary>
    private async Task OnAddPromoCodeCommandAsync()
    {
        var result = await _popupService.ShowPopupAsync<AddPromoCodeViewModel, AddPromoCodeResultModel>();
        if (result is not null)
        {
            CurrentOrder.PromoCode = result.PromoCode;
            await RecalculateOrderAsync(_cancellationToken);
        }
    }

    /// <summary>
    /// Removing the promo code also clears the sale discount reward before recalculating.
    /// </summary>
    private async Task OnRemovePromoCodeCommandAsync()
    {
        CurrentOrder.PromoCode = null;
        CurrentOrder.Cart.ClearSaleDiscountReward();
        await RecalculateOrderAsync(_cancellationToken);
    }

    private async Task OnRemoveDiscountRewardCommandAsync()
    {
        CurrentOrder.Cart.ClearSaleDiscountReward();
        await RecalculateOrderAsync(_cancellationToken);
    }

    /// <summary>
    /// The popup result is not read here; a new choice reaches this view model only through the
    /// selected-payment-method subscription.
    /// </summary>
    private async Task OnAddPaymentMethodCommandAsync()
    {
        await _popupService.ShowPopupAsync<ChoosePaymentMethodViewModel, ChoosePaymentMethodNavigationModel>(
            new ChoosePaymentMethodNavigationModel(null));
    }

    /// <summary>
    /// Blocked while loading so the popup never opens with a method that a pending recalculation
    /// may still hide.
    /// </summary>
    private async Task OnChangePaymentMethodCommandAsync()
    {
        if (IsLoading)
        {
            return;
        }

        await _popupService.ShowPopupAsync<ChoosePaymentMethodViewModel, ChoosePaymentMethodNavigationModel>(
            new ChoosePaymentMethodNavigationModel(SelectedPaymentMethod));
    }

    private async Task OnRedirectToSignUpCommandAsync()
    {
        OnClosePopupCommand();
        await _popupService.ShowPopupAsync<LogInSignUpViewModel,
            LogInSignUpNavigationModel>(new LogInSignUpNavigationModel(LogInSignUpTab.SignUp));
    }

    /// <summary>
    /// Awaits the preload task, so it expects recommendations to have been preloaded. While this
    /// call runs, any cart change removes the chosen upsell from the recommendations. For a
    /// customisable product the subscription lasts until the product popup closes.
    /// </summary>
    private async Task OnUpsellSelectedCommandAsync(SolbeLioUpsellProduct? upsellProduct)
    {
        var products = await _getUpsellProductsTask!;
        var product = products?.FirstOrDefault(product => product.Id == upsellProduct!.NorratecUpsellProduct.ProductId);
        if (product is null)
        {
            return;
        }

        using var _ = CurrentOrder.Cart.CartChangedObservable.Subscribe(_ =>
            RecommendedUpsells = RecommendedUpsells.Except(new [] { upsellProduct }));

        // A product that cannot be customised is added directly; one that can opens the product
        // popup.
        if (upsellProduct!.CanCustomize is false)
        {
            CurrentOrder.Cart.Add(product);
        }
        else
        {
            await _popupService.ShowPopupAsync<ProductViewModel, ProductNavigationModel>(
                new ProductNavigationModel(product, ItemPopupMode.New));
        }
    }

    private async Task OnShowTopUpPopupCommandAsync()
    {
        await _popupService.ShowPopupAsync<TopUpWithCreditCardViewModel>();
    }

    /// <summary>
    /// Increments with no upper limit; the cart change triggers a recalculation.
    /// </summary>
    private static void OnIncreaseQuantityCommand(INorratecCartItem? cartItem)
    {
        cartItem!.Quantity++;
    }

    /// <summary>
    /// Dependent flags and the points warning are refreshed on every change. A payment-info
    /// analytics event is logged only for credit-card or account-charge methods when an order is
    /// set.
    /// </summary>
    private void OnSelectedPaymentMethodChanged()
    {
        OnPropertyChanged(nameof(IsPaymentMethodRequired));
        OnPropertyChanged(nameof(CanSubmitOrder));
        OnPropertyChanged(nameof(IsTippingEnabled));
        
        TryShowPayByPointsErrorToaster();

        if (SelectedPaymentMethod?.Type is PaymentMethodType.CreditCard or PaymentMethodType.AccountCharge && CurrentOrder.IsSet)
        {
            _mitarelAnalyticsService.LogEvent(new AddPaymentInfoMitarelAnalyticsEvent(
                SelectedPaymentMethod.Type.ToAnalyticsPaymentType(_platformService.RuntimePlatform),
                CurrentOrder.Cart.TotalPrice,
                _solbeLioInstanceSettings.CurrencyCode,
                CurrentOrder.Cart.SaleDiscountReward?.Id ?? string.Empty,
                CurrentOrder.Cart.Items.ToNorratecAnalyticsEventItemModel(CurrentOrder.Location.LocationNo)));
        }
    }

    /// <summary>
    /// Submission sends the order with the method, points flag, wallet amount and validated
    /// discount dollars. A missing placed order leaves the popup open for retry. On success it goes
    /// home, clears the flag before closing (closing is blocked while submitting), shows a success
    /// toast, clears the order and publishes the placed order.
    /// </summary>
    private async Task OnConfirmAndPayCommandAsync()
    {
        IsSubmittingOrder = true;

        // DeliverableAction and DropOffInstructions have to be changed inside RecalculatedOnlineOrder
        // in order to be applied when calling SubmitAndPayForOrderAsync()
        if (RecalculatedOnlineOrder!.DeliveryDetails is not null)
        {
            RecalculatedOnlineOrder.DeliveryDetails!.ExtraDropOffInstructions = DropOffInstructions;
            RecalculatedOnlineOrder.DeliveryDetails!.DeliverableAction = DeliverableAction;
        }

        var placingOrderResult = await _solbeLioOrderingService.SubmitAndPayForOrderAsync(RecalculatedOnlineOrder!,
            SelectedPaymentMethod, IsRedeemPointsSelected, RedeemedJalriLorBalance, TryRedeemDiscountDollars());

        if (placingOrderResult.CurrentlyPlacedOrder is null)
        {
            IsSubmittingOrder = false;
            return;
        }

        await _navigationService.NavigateToAsync<HomeViewModel>();
        IsSubmittingOrder = false;
        OnClosePopupCommand();
        _asyncHelper.FireTaskAndForget(() => _notificationToasterManager
            .ShowNotificationAsync(ToasterState.Success, TextResources.CheckoutPopupSuccessMessageText, type: NotificationToasterType.Shell),
            AsyncMode.ShortRunning);
        CurrentOrder.Clear();
        _currentlyPlacedOrderSubject.OnNext(placingOrderResult.CurrentlyPlacedOrder);
    }

    /// <summary>
    /// Every property that reads the recalculated order is notified. The tip base is the gross
    /// total plus any discount-dollar payment, so 18 gross with 2 in discount dollars gives a tip
    /// base of 20. The payment method and wallet amount are then reapplied against the new total.
    /// </summary>
    private void OnRecalculatedOnlineOrderChanged()
    {
        OnPropertyChanged(nameof(CanSubmitOrder));
        OnPropertyChanged(nameof(PayByPointsAvailability));
        OnPropertyChanged(nameof(IsPayByPointsEnabled));
        OnPropertyChanged(nameof(IsJalriLorEnabled));
        OnPropertyChanged(nameof(IsJalriLorRedemptionEnabled));
        OnPropertyChanged(nameof(IsTippingEnabled));
        OnPropertyChanged(nameof(CurrentOrder));
        OnPropertyChanged(nameof(DeliveryTotal));
        
        TippingOptionSelector.SetOrderTotal(RecalculatedOnlineOrder?.TotalGrossValue + (RecalculatedOnlineOrder?.DiscountDollarsPaymentsRequest?.Amount ?? decimal.Zero));
        OnPropertyChanged(nameof(IsPaymentMethodRequired));
        OnPropertyChanged(nameof(IsDiscountDollarsEnabled));
        SelectedPaymentMethod = _internalSelectedPaymentMethod;
        OnJalriLorPaymentSelectedChanged(IsJalriLorPaymentSelected);
    }

    /// <summary>
    /// The wallet pays the smaller of its balance and the amount left. For example, a balance of 12
    /// against 20 redeems 12 and still needs a method, while a balance of 25 redeems 20.
    /// </summary>
    private void OnJalriLorPaymentSelectedChanged(bool payByJalriLor)
    {
        OnPropertyChanged(nameof(IsTippingEnabled));
        RedeemedJalriLorBalance = payByJalriLor && RecalculatedOnlineOrder?.TotalLeftToPay > 0
            ? Math.Min(Member!.WalletBalance.Balance, RecalculatedOnlineOrder!.TotalLeftToPay ?? default)
            : decimal.Zero;
        // Reapplied after the wallet amount changes because IsPaymentMethodRequired compares
        // TotalLeftToPay with RedeemedJalriLorBalance.
        SelectedPaymentMethod = _internalSelectedPaymentMethod;
    }

    /// <summary>
    /// Loading stays on across the points change; when cancelled it stays set and the payment
    /// method is not reapplied.
    /// </summary>
    private async Task OnRedeemPointsSelectedChangedAsync(bool redeemPoints, CancellationToken cancellationToken)
    {
        IsLoading = true;
        OnPropertyChanged(nameof(IsTippingEnabled));
        if (redeemPoints)
        {
            await RedeemPointsAsync(cancellationToken);
        }
        else
        {
            await RecalculateOrderAsync(cancellationToken);
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        SelectedPaymentMethod = _internalSelectedPaymentMethod;
        IsLoading = false;
    }

    /// <summary>
    /// When redemption is enabled, the maximum points payment is applied to the current order; a
    /// failure shows an error and unselects points. When it is not enabled but a tip is selected,
    /// the tip is reset instead. Otherwise the order is recalculated.
    /// </summary>
    private async Task RedeemPointsAsync(CancellationToken cancellationToken)
    {
        if (IsRedeemPointsEnabled)
        {
            var result = await _solbeLioPaymentService.RequestPointsRedemptionAsync(new RequestPointsRedemptionRequest(RecalculatedOnlineOrder!, RequestedPointsPaymentType.MaxPointsPayment));

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            if (result is null)
            {
                _asyncHelper.FireTaskAndForget(
                    () => _notificationToasterManager.ShowNotificationAsync(
                        ToasterState.Error,
                        TextResources.GenericErrorText,
                        type: NotificationToasterType.Popup),
                    AsyncMode.NoContextNoAwait);
                IsRedeemPointsSelected = false;
            }
            else
            {
                RecalculatedOnlineOrder = result;
            }
        }
        else if (TippingOptionSelector.SelectedTippingOption is not null)
        {
            TippingOptionSelector.Reset();
        }
        else
        {
            await RecalculateOrderAsync(cancellationToken);
        }
    }

    /// <summary>
    /// Only products carry item discount rewards; other items are ignored, and the recalculation
    /// runs with no cancellation.
    /// </summary>
    private async Task OnRemoveItemDiscountRewardCommandAsync(INorratecCartItem? item)
    {
        if (item is not SolbeLioProduct product)
        {
            return;
        }

        product.ItemDiscountReward = null;
        await RecalculateOrderAsync(CancellationToken.None);
    }

    /// <summary>
    /// A new address recalculates delivery charges; a newly started order closes this popup;
    /// cancelling changes nothing.
    /// </summary>
    private async Task OnChangeDeliveryAddressCommandAsync()
    {
        var result = await _popupService.ShowPopupAsync<DeliveryAddressSelectorViewModel, DeliveryAddressSelectorPopupResult>();

        switch (result)
        {
            case DeliveryAddressSelectorPopupResult.NewAddressSet:
                await RecalculateOrderAsync(_cancellationToken);
                break;
            case DeliveryAddressSelectorPopupResult.NewOrderStarted:
                OnClosePopupCommand();
                break;
            case DeliveryAddressSelectorPopupResult.Canceled:
            default:
                break;
        }
    }

    /// <summary>
    /// Flips the selection on the order; the discount-dollar pipeline reacts to the change.
    /// </summary>
    private void OnToggleDiscountDollarsSelectedCommand()
    {
        CurrentOrder.ToggleDiscountDollarsSelected();
    }
    
    /// <summary>
    /// Selections are reset while the per-visit subscriptions are still attached, so those resets
    /// still reach them. The subscriptions are then dropped, and the promo code and sale discount
    /// reward are removed when an order is set.
    /// </summary>
    private void Clean()
    {
        IsRedeemPointsSelected = false;
        TippingOptionSelector.Reset();
        IsJalriLorPaymentSelected = false;

        RecalculatedOnlineOrder = null;
        RecommendedUpsells = Array.Empty<SolbeLioUpsellProduct>();

        _subsctiptionsDisposable.Clear();

        if (CurrentOrder.IsSet)
        {
            CurrentOrder.PromoCode = null;
            CurrentOrder.Cart.ClearSaleDiscountReward();
        }
    }

    /// <summary>
    /// Repeated calls do nothing after the first.
    /// </summary>
    private void Dispose(bool disposing)
    {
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
