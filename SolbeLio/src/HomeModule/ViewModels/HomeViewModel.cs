/*
 * Drives the home dashboard: it turns shared observables and services into bindable properties and
 * turns taps into popups, navigation and order starts. The constructor stores its services, reads
 * fixed instance settings, builds the commands and calls SubscribeToObservables; InitializeAsync
 * later asks for location permission. Member, latest order, placed order, promotions, nearest
 * location, brands, dashboard sections and rewards count all arrive through subscriptions held in
 * one CompositeDisposable. Table-ordering subscriptions sit in a second composite nested inside
 * the first, so OnApiInfoChanged can reset them alone. Dispose tears down both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder.MessageOnArrival;
using ApiService.Services.Subjects;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Models;
using BusinessLogic.Core.Models.Rewards;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Models;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Subjects;
using NORRATEC.Services;
using NORRATEC.Services.Subjects;
using MITAREL.Agnostics.Abstractions;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Subjects;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.HomeModule.DesignModels;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.Interfaces;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Subjects;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.RewardsModule.Interfaces;
using SolbeLio.RewardsModule.ViewModels;
using SolbeLio.StoresModule.Interfaces;

namespace SolbeLio.HomeModule.ViewModels;

/// <summary>
/// Its commands mostly await a popup or a service call, then navigate to the ordering page only
/// when the result calls for an order or a seat change.
/// </summary>
public sealed class HomeViewModel : ShellViewModelBase, IDisposable, IInitialize
{
    /// <summary>
    /// The number of promotions kept for the dashboard; more are reached through
    /// MorePromotionsCommand.
    /// </summary>
    private const int VisiblePromotionsCount = 2;

    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// Holds only the table-ordering subscriptions, which OnApiInfoChanged clears and rebuilds; it
    /// is added to _disposable so Dispose also ends them.
    /// </summary>
    private readonly CompositeDisposable _tableOrderingDisposable;

    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly ISolbeLioPromotionService _promotionsService;
    private readonly IAsyncHelper _asyncHelper;
    private readonly IExternalBrowserService _externalBrowserService;
    private readonly ISolbeLioOrderingService _orderingService;
    private readonly IMapService _mapService;
    private readonly ISolbeLioLocationService _solbeLioLocationService;
    private readonly ISolbeLioMemberService _solbeLioMemberService;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly CurrentlyPlacedOrderSubject _currentlyPlacedOrderSubject;
    private readonly ISolbeLioLoyaltyAppService _solbeLioLoyaltyAppService;
    private readonly SelectedVirtualBrandSubject _selectedVirtualBrandSubject;
    private readonly LatestOrderSubject _latestOrderSubject;
    private readonly ISolbeLioAppSettingsService _solbeLioAppSettingsService;
    private readonly ProductToDisplaySubject _productToDisplaySubject;
    private readonly SolbeLioCurrentOrder _solbeLioCurrentOrder;
    private readonly ITableOrderingService _tableOrderingService;
    private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;
    private readonly IGeoLocationService _geoLocationService;
    private readonly PositionChangedSubject _positionChangedSubject;
    private readonly SolbeLioLoyaltyProgramsSubject _solbeLioLoyaltyProgramsSubject;
    private readonly TableOrderingSubject _tableOrderingSubject;
    private readonly ISolbeLioRewardsService _solbeLioRewardsService;
    private readonly IGenericPopupService _genericPopupService;
    private readonly ITableOrderingStartOrderService _tableOrderingStartOrderService;
    private readonly ApiInfoSubject _apiInfoSubject;
    private readonly ISolbeLioReorderingService _solbeLioReorderingService;
    private readonly IOrderConfigHelper _orderConfigHelper;

    /// <summary>
    /// Set by Dispose(bool) so that a second Dispose call does nothing.
    /// </summary>
    private bool _isDisposed;

    private SolbeLioMember _member;
    private CurrentlyPlacedOrder _currentlyPlacedOrder;
    private PastOrderModel _latestOrder;
    private bool _isRefreshing;
    private SolbeLioLocationModel _nearbyLocation;
    private WalletComponentState _walletState;
    private DashboardCallOutSectionDesignModel _callOutSection;
    private ForYouSectionDesignModel _forYouSectionDesignModel;
    private TableOrderingType _tableOrderingType;
    private IEnumerable<SolbeLioPromotion> _promotions;
    private IReadOnlyCollection<SolbeLioVirtualBrand> _virtualBrands;
    private int _rewardsCount;
    private bool _hasLoyaltyPrograms;
    private bool _isTableOrderingEnabled;
    private bool _isDiscountDollarsEnabled;

    public ConcurrentObservableList<OfferModel> Offers { get; }
    public bool IsToSeatDeliveryEnabled { get; }
    public bool IsWalletEnabled { get; }
    public bool IsRewardsEnabled { get; }
    public bool ShowPointsAccountBalance { get; }
    public bool IsUsingStepProgressBar { get; }
    public bool HideVirtualBrands { get; }
    public bool HideOrderTracker { get; }
    public MemberBarcodeFormat MemberBarcodeFormat { get; }
    public bool IsMemberLogged => Member.IsMemberLogged();
    public bool IsOrderNowButtonSet { get; }

    public IEnumerable<HomePageMemberSection> MemberSectionsOrderSetting { get; }
    public IEnumerable<HomePageGuestSection> GuestSectionsOrderSetting { get; }

    /// <summary>
    /// True only when table ordering is enabled and the nearby location offers at least one order
    /// type model whose category is DineIn. The "== true" turns a null NearbyLocation into false,
    /// and the NearbyLocation and IsTableOrderingEnabled setters raise change notices for this
    /// property.
    /// </summary>
    public bool IsTableOrderingAvailable => IsTableOrderingEnabled && NearbyLocation?.OrderTypes.OfType<NorratecOrderTypeModel>().Any(orderType => orderType.Category is OrderTypeCategory.DineIn) == true;

    public SolbeLioMember Member
    {
        get => _member;
        // IsMemberLogged is computed from Member, so every new member also raises a change notice
        // for it.
        private set => SetProperty(ref _member, value, () => OnPropertyChanged(nameof(IsMemberLogged)));
    }

    public CurrentlyPlacedOrder CurrentlyPlacedOrder
    {
        get => _currentlyPlacedOrder;
        private set => SetProperty(ref _currentlyPlacedOrder, value);
    }

    public PastOrderModel LatestOrder
    {
        get => _latestOrder;
        private set => SetProperty(ref _latestOrder, value);
    }

    public bool IsRefreshing
    {
        get => _isRefreshing;
        set => SetProperty(ref _isRefreshing, value);
    }

    public SolbeLioLocationModel NearbyLocation
    {
        get => _nearbyLocation;
        private set => SetProperty(ref _nearbyLocation, value, () => OnPropertyChanged(nameof(IsTableOrderingAvailable)));
    }

    public WalletComponentState WalletState
    {
        get => _walletState;
        private set => SetProperty(ref _walletState, value);
    }

    public DashboardCallOutSectionDesignModel CallOutSection
    {
        get => _callOutSection;
        private set => SetProperty(ref _callOutSection, value);
    }

    public ForYouSectionDesignModel ForYouSectionDesignModel
    {
        get => _forYouSectionDesignModel;
        private set => SetProperty(ref _forYouSectionDesignModel, value);
    }

    public TableOrderingType TableOrderingType
    {
        get => _tableOrderingType;
        private set => SetProperty(ref _tableOrderingType, value);
    }

    public IEnumerable<SolbeLioPromotion> Promotions
    {
        get => _promotions;
        private set => SetProperty(ref _promotions, value);
    }

    public IReadOnlyCollection<SolbeLioVirtualBrand> VirtualBrands
    {
        get => _virtualBrands;
        private set => SetProperty(ref _virtualBrands, value);
    }

    public int RewardsCount
    {
        get => _rewardsCount;
        private set => SetProperty(ref _rewardsCount, value);
    }

    public bool HasLoyaltyPrograms
    {
        get => _hasLoyaltyPrograms;
        private set => SetProperty(ref _hasLoyaltyPrograms, value);
    }

    public bool IsTableOrderingEnabled
    {
        get => _isTableOrderingEnabled;
        private set => SetProperty(ref _isTableOrderingEnabled, value, () => OnPropertyChanged(nameof(IsTableOrderingAvailable)));
    }

    public bool IsDiscountDollarsEnabled
    {
        get => _isDiscountDollarsEnabled;
        private set => SetProperty(ref _isDiscountDollarsEnabled, value);
    }

    /// <summary>
    /// Each command is built once in the constructor and bound from the view.
    /// </summary>
    public ICommand RefreshCommand { get; }
    public ICommand PromotionTappedCommand { get; }
    public ICommand ShowOrderSummaryCommand { get; }
    public ICommand OpenExternalLinkCommand { get; }
    public ICommand ChangeEmailCommand { get; }
    public ICommand ResendEmailCommand { get; }
    public ICommand MorePromotionsCommand { get; }
    public ICommand OrderLatestOrderAgain { get; }
    public ICommand OpenLatestOrderDetails { get; }
    public ICommand OpenCardCommand { get; }
    public ICommand OrderSummaryGetDirectionsCommand { get; }
    public ICommand VirtualBrandTappedCommand { get; }
    public ICommand ForYouProductTappedCommand { get; }
    public ICommand CallOutTileTappedCommand { get; }
    public ICommand ScanTableQrCodeCommand { get; }
    public ICommand ScanSeatQrCodeCommand { get; }
    public ICommand ChangeSeatInPlacedOrderCommand { get; }
    public ICommand WalletTapCommand { get; }
    public ICommand GoToRewardsPage { get; }
    public ICommand SignUpCommand { get; }
    public ICommand OpenPaymentFailedOrderCommand { get; }
    public ICommand DismissFailedOrderCommand { get; }
    public ICommand ArrivalCommand { get; }
    public ICommand OrderNowCommand { get; }

    /// <summary>
    /// Collaborators arrive through constructor injection; the base class keeps the navigation
    /// service, the popup service and the shell-created subject.
    /// </summary>
    public HomeViewModel(IAppNavigationService navigationService,
        IPopupService popupService,
        ShellViewModelCreatedSubject shellViewModelCreatedSubject,
        INotificationToasterManager notificationToasterManager,
        ISolbeLioPromotionService promotionsService,
        IAsyncHelper asyncHelper,
        IExternalBrowserService externalBrowserService,
        ISolbeLioOrderingService orderingService,
        ISolbeLioLocationService solbeLioLocationService,
        ISolbeLioMemberService solbeLioMemberService,
        SolbeLioMemberSubject solbeLioMemberSubject,
        CurrentlyPlacedOrderSubject currentlyPlacedOrderSubject,
        ISolbeLioLoyaltyAppService solbeLioLoyaltyAppService,
        SelectedVirtualBrandSubject selectedVirtualBrandSubject,
        ISolbeLioInstanceSettings solbeLioInstanceSettings,
        LatestOrderSubject latestOrderSubject,
        ISolbeLioAppSettingsService solbeLioAppSettingsService,
        ProductToDisplaySubject productToDisplaySubject,
        SolbeLioCurrentOrder solbeLioCurrentOrder,
        ITableOrderingService tableOrderingService,
        IGeoLocationService geoLocationService,
        PositionChangedSubject positionChangedSubject,
        IMapService mapService,
        SolbeLioLoyaltyProgramsSubject solbeLioLoyaltyProgramsSubject,
        ISolbeLioRewardsService solbeLioRewardsService,
        TableOrderingSubject tableOrderingSubject,
        IGenericPopupService genericPopupService,
        ITableOrderingStartOrderService tableOrderingStartOrderService,
        ApiInfoSubject apiInfoSubject,
        ISolbeLioReorderingService solbeLioReorderingService,
        IOrderConfigHelper orderConfigHelper) : base(navigationService, popupService, shellViewModelCreatedSubject)
    {
        _notificationToasterManager = notificationToasterManager;
        _promotionsService = promotionsService;
        _asyncHelper = asyncHelper;
        _externalBrowserService = externalBrowserService;
        _orderingService = orderingService;
        _solbeLioLocationService = solbeLioLocationService;
        _solbeLioMemberService = solbeLioMemberService;
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _currentlyPlacedOrderSubject = currentlyPlacedOrderSubject;
        _solbeLioLoyaltyAppService = solbeLioLoyaltyAppService;
        _selectedVirtualBrandSubject = selectedVirtualBrandSubject;
        _latestOrderSubject = latestOrderSubject;
        _solbeLioAppSettingsService = solbeLioAppSettingsService;
        _productToDisplaySubject = productToDisplaySubject;
        _solbeLioCurrentOrder = solbeLioCurrentOrder;
        _tableOrderingService = tableOrderingService;
        _geoLocationService = geoLocationService;
        _positionChangedSubject = positionChangedSubject;
        _solbeLioInstanceSettings = solbeLioInstanceSettings;
        _mapService = mapService;
        _solbeLioLoyaltyProgramsSubject = solbeLioLoyaltyProgramsSubject;
        _tableOrderingSubject = tableOrderingSubject;
        _genericPopupService = genericPopupService;
        _tableOrderingStartOrderService = tableOrderingStartOrderService;
        _apiInfoSubject = apiInfoSubject;
        _solbeLioReorderingService = solbeLioReorderingService;
        _orderConfigHelper = orderConfigHelper;
        _solbeLioRewardsService = solbeLioRewardsService;

        _disposable = new CompositeDisposable();
        _tableOrderingDisposable = new CompositeDisposable();
        // Nesting the table-ordering composite lets one Dispose of _disposable release both sets
        // of subscriptions.
        _disposable.Add(_tableOrderingDisposable);

        // Only the refresh command allows overlapping runs. The other async commands use the
        // toolkit default, which reports CanExecute false while a run is still in progress.
        RefreshCommand = new AsyncRelayCommand(OnRefreshingCommandAsync, AsyncRelayCommandOptions.AllowConcurrentExecutions);
        ShowOrderSummaryCommand = new AsyncRelayCommand(OnShowOrderSummaryCommandAsync);
        PromotionTappedCommand = new AsyncRelayCommand<SolbeLioPromotion>(OnPromotionClickedAsync);
        OpenExternalLinkCommand = new AsyncRelayCommand<string>(OnOpenExternalLinkCommandAsync);
        ChangeEmailCommand = new AsyncRelayCommand(OnChangeEmailCommandAsync);
        ResendEmailCommand = new AsyncRelayCommand(OnResendEmailCommandAsync);
        MorePromotionsCommand = new AsyncRelayCommand(OnMorePromotionsCommandAsync);
        OrderLatestOrderAgain = new AsyncRelayCommand(OrderLatestOrderAgainAsync);
        OpenLatestOrderDetails = new AsyncRelayCommand(OpenLatestOrderDetailsAsync);
        OpenCardCommand = new AsyncRelayCommand(OpenMemberCardAsync);
        OrderSummaryGetDirectionsCommand = new AsyncRelayCommand(OnOrderSummaryGetDirectionsCommandAsync);
        VirtualBrandTappedCommand = new AsyncRelayCommand<SolbeLioVirtualBrand>(OnVirtualBrandTappedCommandAsync);
        CallOutTileTappedCommand = new AsyncRelayCommand<DashboardCallOutSectionTileDesignModel>(OnCallOutTileTappedCommandAsync);
        ForYouProductTappedCommand = new AsyncRelayCommand<ForYouSectionTileDesignModel>(OnForYouProductTappedAsync);
        ScanTableQrCodeCommand = new AsyncRelayCommand(OnScanTableQrCodeCommandAsync);
        ScanSeatQrCodeCommand = new AsyncRelayCommand(OnScanSeatQrCodeCommandAsync);
        ChangeSeatInPlacedOrderCommand = new AsyncRelayCommand(OnChangeSeatInPlacedOrderCommandAsync);
        WalletTapCommand = new RelayCommand(OnWalletTapCommand);
        // IsRewardsEnabled is fixed in the constructor, so this command stays either always
        // available or never available.
        GoToRewardsPage = new AsyncRelayCommand(OnGoToRewardsPageAsync, () => IsRewardsEnabled);
        SignUpCommand = new AsyncRelayCommand(OnSignUpCommandAsync);
        OpenPaymentFailedOrderCommand = new AsyncRelayCommand(OnOpenPaymentFailedOrderCommandAsync);
        DismissFailedOrderCommand = new RelayCommand(OnDismissFailedOrderCommand);
        ArrivalCommand = new AsyncRelayCommand<MessageOnArrivalSetupModel>(OnArrivalCommandAsync);
        OrderNowCommand = new AsyncRelayCommand(OnOrderNowAsync);

        // An empty sequence rather than null, so bindings have something to enumerate before the
        // first promotions arrive.
        Promotions = Enumerable.Empty<SolbeLioPromotion>();

        Offers = new ConcurrentObservableList<OfferModel>();

        // Seeds the feature flags from the current API info before subscribing; OnApiInfoChanged
        // later recomputes them and builds the table-ordering subscriptions.
        IsTableOrderingEnabled = _apiInfoSubject.Value.HasFeature(Feature.TableOrdering);
        IsDiscountDollarsEnabled = _apiInfoSubject.Value.HasFeature(Feature.DiscountDollars);
        IsToSeatDeliveryEnabled = solbeLioInstanceSettings.IsToSeatOrderingEnabled;
        IsWalletEnabled = solbeLioInstanceSettings.IsWalletEnabled;
        IsRewardsEnabled = solbeLioInstanceSettings.IsRewardsEnabled;
        ShowPointsAccountBalance = solbeLioInstanceSettings.ShowPointsAccountBalance;
        IsUsingStepProgressBar = solbeLioInstanceSettings.IsUsingStepProgressBar;
        HideVirtualBrands = solbeLioInstanceSettings.HideVirtualBrandsOnDashboard;
        HideOrderTracker = solbeLioInstanceSettings.HideOrderTracker;
        MemberBarcodeFormat = solbeLioInstanceSettings.MemberBarcodeFormat;
        IsOrderNowButtonSet = solbeLioInstanceSettings.HomePageOrderNowButtonVisible;
        MemberSectionsOrderSetting = solbeLioInstanceSettings.HomePageMemberSectionsOrder;
        GuestSectionsOrderSetting = solbeLioInstanceSettings.HomePageGuestSectionsOrder;

        // Must run after every field and service is assigned, because the subscription callbacks
        // write to properties and read instance settings.
        SubscribeToObservables();

        // Offers are filled only when the instance settings enable them; otherwise the list stays
        // empty.
        if (solbeLioInstanceSettings.AreOffersEnabled)
        {
            FillOffersCollection();
        }
    }

    /// <summary>
    /// Waits for the location permission request, which starts only after a three-second delay.
    /// </summary>
    public async Task InitializeAsync()
    {
        await RequestForLocationPermissionAsync();
    }

    /// <summary>
    /// Each subscription is added to _disposable, so none outlives the view model, and each
    /// callback only updates one property.
    /// </summary>
    private void SubscribeToObservables()
    {
        _latestOrderSubject.Subscribe(latestOrder => LatestOrder = latestOrder).DisposeWith(_disposable);
        _solbeLioMemberSubject.Subscribe(member => Member = member).DisposeWith(_disposable);
        // An empty or null program list both count as no loyalty programs.
        _solbeLioLoyaltyProgramsSubject.Subscribe(loyaltyPrograms => HasLoyaltyPrograms = !loyaltyPrograms.IsNullOrEmpty()).DisposeWith(_disposable);

        // Sorts by Id descending and keeps the first VisiblePromotionsCount. For example, Ids 3, 7
        // and 5 give 7 then 5; an empty list gives an empty Promotions.
        _promotionsService.GetPromotions(_cancellationToken)
            .Subscribe(promotions => Promotions = promotions.OrderByDescending(promotion => promotion.Id).Take(VisiblePromotionsCount).ToList())
            .DisposeWith(_disposable);

        // CombineLatest emits only once both sources have produced a value. After that, every
        // position change that is followed by 100 ms of quiet re-emits the latest locations. The
        // selector ignores the position and only triggers a fresh pick of the closest location
        // that can order now. FirstOrDefault yields null when no location qualifies.
        _solbeLioLocationService.GetLocations(_cancellationToken)
            .CombineLatest(_positionChangedSubject.Throttle(TimeSpan.FromMilliseconds(100)), (locations, _) => locations)
            .Select(locations => locations.Where(location => location.CanOrderNow).OrderBy(location => location.Distance).FirstOrDefault())
            .Subscribe(OnNearestLocationChanged)
            .DisposeWith(_disposable);

        _currentlyPlacedOrderSubject.Subscribe(currentlyPlacedOrder => CurrentlyPlacedOrder = currentlyPlacedOrder).DisposeWith(_disposable);

        _solbeLioLoyaltyAppService.GetVirtualBrands(_cancellationToken)
            .Subscribe(virtualBrands => VirtualBrands = virtualBrands)
            .DisposeWith(_disposable);

        // Needs settings with at least one For You tile. The brand stream is seeded with null so
        // the section can appear before the brands load. The member stream passes only logged-in
        // members, so the section first appears once a logged-in member is seen, and later
        // non-logged values cannot clear it. The member value is dropped from the tuple.
        _solbeLioAppSettingsService.GetAppSettings(_cancellationToken)
            .Where(appSettings => appSettings?.DashboardForYouSection?.Tiles?.Any() is true)
            .CombineLatest(_solbeLioLoyaltyAppService.GetVirtualBrands(_cancellationToken).StartWith(default(IReadOnlyCollection<SolbeLioVirtualBrand>)))
            .CombineLatest(_solbeLioMemberSubject.Where(member => member.IsMemberLogged()), (tuple, _) => (tuple.First, tuple.Second))
            .Subscribe(tuple => ForYouSectionDesignModel = new ForYouSectionDesignModel(tuple.First.DashboardForYouSection, tuple.Second))
            .DisposeWith(_disposable);

        // The call-out section is built only when it exists, has a non-empty CustomerFriendlyName
        // and has at least one tile; settings that fail the check leave the previous
        // CallOutSection in place.
        _solbeLioAppSettingsService.GetAppSettings(_cancellationToken)
            .Where(appSettings => appSettings?.DashboardCallOutSection is not null && !string.IsNullOrEmpty(appSettings.DashboardCallOutSection.CustomerFriendlyName) &&
                                  !appSettings.DashboardCallOutSection.Tiles.IsNullOrEmpty())
            .Subscribe(appSettings => CallOutSection = new DashboardCallOutSectionDesignModel(appSettings.DashboardCallOutSection))
            .DisposeWith(_disposable);

        _apiInfoSubject.Subscribe(OnApiInfoChanged).DisposeWith(_disposable);

        // The rewards subscription is set up only when rewards are enabled at construction, so
        // RewardsCount stays 0 otherwise.
        if (_solbeLioInstanceSettings.IsRewardsEnabled)
        {
            _solbeLioRewardsService.ObserveActiveRewards(_cancellationToken)
                .Subscribe(rewards => RewardsCount = rewards.Count)
                .DisposeWith(_disposable);
        }
    }

    /// <summary>
    /// Runs for each API info value and rebuilds the table-ordering wiring from its feature flags.
    /// </summary>
    public void OnApiInfoChanged(ApiInfo apiInfo)
    {
        // Disposes and removes the previous table-ordering subscriptions so repeated API info
        // updates never stack duplicate handlers; the composite itself stays usable.
        _tableOrderingDisposable.Clear();

        // When the feature is off, the subscriptions are not recreated, so the current
        // TableOrderingType value and the table-ordering handler stop updating.
        IsTableOrderingEnabled = apiInfo.HasFeature(Feature.TableOrdering);
        IsDiscountDollarsEnabled = apiInfo.HasFeature(Feature.DiscountDollars);

        if (IsTableOrderingEnabled)
        {
            // A start order with a selected seat position means a seat change; no start order, or
            // one without a seat, means starting an order. This type is then passed to the QR scanners.
            _solbeLioCurrentOrder.StartOrderObservable
                .Subscribe(startOrderModel => TableOrderingType = startOrderModel?.SelectedSeatPosition is null ? TableOrderingType.StartOrder : TableOrderingType.ChangeSeat)
                .DisposeWith(_tableOrderingDisposable);

            // Each start order model published on the table-ordering subject is handed to
            // OnTableOrderedAsync.
            _tableOrderingSubject
                .SubscribeTask((startOrderModel, _) => OnTableOrderedAsync(startOrderModel), default)
                .DisposeWith(_tableOrderingDisposable);
        }
    }

    /// <summary>
    /// Reuses an existing current order. Otherwise it asks the order config helper to start one and
    /// stays on the home page if that returns false.
    /// </summary>
    private async Task OnOrderNowAsync()
    {
        if (!_solbeLioCurrentOrder.IsSet && !await _orderConfigHelper.StartOrderAsync(default))
        {
            return;
        }

        await _navigationService.NavigateToAsync<OrderingModule.ViewModels.OrderViewModel>();
    }

    /// <summary>
    /// Handles a start order model coming from table ordering; a null model is ignored.
    /// </summary>
    private async Task OnTableOrderedAsync(TableOrderingStartOrderModel? startOrderModel)
    {
        if (startOrderModel is null)
        {
            return;
        }

        // Only OrderStarted and StoreClosed lead anywhere; every other response leaves the user on
        // the home page.
        switch (await _tableOrderingStartOrderService.TryStartNewOrderAsync(startOrderModel))
        {
            case TableOrderingStartOrderResponse.OrderStarted:
                // Navigation is fired on the main thread without being awaited, so this handler
                // returns as soon as the order has started.
                _asyncHelper.FireTaskAndForget(() => _navigationService.NavigateToAsync<OrderingModule.ViewModels.OrderViewModel>(), AsyncMode.MainThread);
                break;
            case TableOrderingStartOrderResponse.StoreClosed:
                await OnStoreClosedAsync();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Offers a normal order when the table's store is closed: anything other than Accept from the
    /// popup ends here, and navigation follows only if the helper starts an order.
    /// </summary>
    private async Task OnStoreClosedAsync()
    {
        if (await _genericPopupService.ShowGenericPopupAsync(GenericPopupType.StoreClosed) != GenericPopupResult.Accept)
        {
            return;
        }

        if (await _orderConfigHelper.StartOrderAsync(default))
        {
            await _navigationService.NavigateToAsync<OrderingModule.ViewModels.OrderViewModel>();
        }
    }

    /// <summary>
    /// Shows the tile's call-out popup and acts on its result.
    /// </summary>
    private async Task OnCallOutTileTappedCommandAsync(DashboardCallOutSectionTileDesignModel tile)
    {
        var callOutResult = await _popupService.ShowPopupAsync<CallOutViewModel, CallOutNavigationModel, CallOutResultModel>(new CallOutNavigationModel(tile));

        // Opens the profile page and the sign-up popup at the same time and waits for both.
        if (callOutResult.ShouldNavigateToSignUpPage)
        {
            await Task.WhenAll(
                _navigationService.NavigateToAsync<ProfileModule.ViewModels.ProfileViewModel>(),
                _popupService.ShowPopupAsync<LogInSignUpViewModel, LogInSignUpNavigationModel>(new LogInSignUpNavigationModel(LogInSignUpTab.SignUp)));
        }
    }

    /// <summary>
    /// The popup listing all promotions can ask to start an order; only then does the ordering page
    /// open.
    /// </summary>
    private async Task OnMorePromotionsCommandAsync()
    {
        var promotionResult = await _popupService.ShowPopupAsync<HomeModule.ViewModels.AllPromotionsViewModel, PromotionResultModel>();

        if (promotionResult.ShouldStartOrder)
        {
            await _navigationService.NavigateToAsync<OrderingModule.ViewModels.OrderViewModel>();
        }
    }

    /// <summary>
    /// Member must be non-null here, since its Email is read directly.
    /// </summary>
    private async Task OnResendEmailCommandAsync()
    {
        var success = await _solbeLioMemberService.ResendMemberEmailConfirmationAsync(Member.Email, _cancellationToken);

        var toasterState = success ? ToasterState.Success : ToasterState.Error;
        var toasterMessage = success ? TextResources.HomePageEmailResentText : TextResources.GenericErrorText;

        // The toast is fired without waiting, so the command finishes before the notification
        // closes.
        _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(toasterState, toasterMessage));
    }

    /// <summary>
    /// Decides whether the closest orderable location is near enough to count as NearbyLocation.
    /// </summary>
    private void OnNearestLocationChanged(SolbeLioLocationModel? nearestLocation)
    {
        // No location at all, or a location without a distance, clears NearbyLocation.
        if (nearestLocation?.Distance is null)
        {
            NearbyLocation = null;
            return;
        }

        // The cutoff is 0.05 when the metric setting is on and 0.031 otherwise. For example, a
        // distance of 0.04 counts as nearby under metric but not under the other setting.
        var isNearby = nearestLocation.Distance < (_solbeLioInstanceSettings.IsMetricSystem ? 0.05 : 0.031);

        NearbyLocation = isNearby ? nearestLocation : null;
    }

    /// <summary>
    /// Same flow as the promotions list, but the popup is opened for the one promotion that was
    /// tapped.
    /// </summary>
    private async Task OnPromotionClickedAsync(SolbeLioPromotion model)
    {
        var promotionNavigationModel = new PromotionNavigationModel(model);
        var promotionResult = await _popupService.ShowPopupAsync<HomeModule.ViewModels.PromotionViewModel, PromotionNavigationModel, PromotionResultModel>(promotionNavigationModel);

        if (promotionResult.ShouldStartOrder)
        {
            await _navigationService.NavigateToAsync<OrderingModule.ViewModels.OrderViewModel>();
        }
    }

    /// <summary>
    /// Runs all reloads in parallel and ignores their return values; the properties change only
    /// through the subscriptions.
    /// </summary>
    private async Task OnRefreshingCommandAsync()
    {
        // Promotions and locations reload for everyone, each call passed true as its second
        // argument.
        var taskList = new List<Task>
        {
            _promotionsService.GetPromotionsAsync(_cancellationToken, true),
            _solbeLioLocationService.GetLocationsAsync(_cancellationToken, true)
        };

        // With a member, the member reloads, and the latest order and active rewards reload only
        // when that member is logged in. Without a member, only a guest order status check is
        // added.
        if (Member is not null)
        {
            taskList.Add(_solbeLioMemberService.GetMemberAsync(_cancellationToken, true));

            if (Member.IsMemberLogged())
            {
                taskList.Add(_orderingService.GetLatestOrderAsync(_cancellationToken, true));
                taskList.Add(_solbeLioRewardsService.GetActiveRewardsAsync(_cancellationToken, true));
            }
        }
        else
        {
            taskList.Add(CheckGuestOrderStatusAsync());
        }

        // Waits for every reload; IsRefreshing is cleared only after all of them complete.
        await Task.WhenAll(taskList);

        IsRefreshing = false;
    }

    private async Task OnShowOrderSummaryCommandAsync()
    {
        await _popupService.ShowPopupAsync<CurrentlyPlacedOrderSummaryViewModel>();
    }

    private async Task OnOpenExternalLinkCommandAsync(string url)
    {
        await _externalBrowserService.OpenAsync(url);
    }

    private async Task OnChangeEmailCommandAsync()
    {
        await _popupService.ShowPopupAsync<UpdateEmailAddressViewModel>();
    }

    /// <summary>
    /// Opens the latest order popup; if the order was reordered from there, the ordering page opens
    /// next.
    /// </summary>
    private async Task OpenLatestOrderDetailsAsync()
    {
        var result = await _popupService.ShowPopupAsync<LatestOrderViewModel, LatestOrderNavigationModel, LatestOrderResultModel>(new LatestOrderNavigationModel(LatestOrder));

        if (result.IsReordered)
        {
            await _navigationService.NavigateToAsync<OrderingModule.ViewModels.OrderViewModel>();
        }
    }

    /// <summary>
    /// Reorders the latest order directly, with no popup and no navigation.
    /// </summary>
    private async Task OrderLatestOrderAgainAsync()
    {
        await _solbeLioReorderingService.ReorderAsync(LatestOrder);
    }

    /// <summary>
    /// CurrentlyPlacedOrder must be set, because its Location is converted into map arguments.
    /// </summary>
    private async Task OnOrderSummaryGetDirectionsCommandAsync()
    {
        await _mapService.OpenMapsAsync(CurrentlyPlacedOrder.Location.ToOpenMapArgs());
    }

    private async Task OpenMemberCardAsync()
    {
        await _popupService.ShowPopupAsync<MemberCardViewModel>();
    }

    /// <summary>
    /// The brand is published only after navigation to the ordering page completes.
    /// </summary>
    private async Task OnVirtualBrandTappedCommandAsync(SolbeLioVirtualBrand selectedVirtualBrand)
    {
        await _navigationService.NavigateToAsync<OrderingModule.ViewModels.OrderViewModel>();
        _selectedVirtualBrandSubject.OnNext(selectedVirtualBrand);
    }

    /// <summary>
    /// Navigates first, then publishes the tapped product tile, in the same order as the virtual
    /// brand handler.
    /// </summary>
    private async Task OnForYouProductTappedAsync(ForYouSectionTileDesignModel forYouSectionTileDesignModel)
    {
        await _navigationService.NavigateToAsync<OrderingModule.ViewModels.OrderViewModel>();
        _productToDisplaySubject.OnNext(forYouSectionTileDesignModel);
    }

    /// <summary>
    /// Passes the current TableOrderingType and the possibly null NearbyLocation to the table
    /// scanner.
    /// </summary>
    private async Task OnScanTableQrCodeCommandAsync()
    {
        var tableOrderingResult = await _tableOrderingService.TryScanTableQrCodeAsync(TableOrderingType, NearbyLocation);

        // Both a newly started order and a changed seat of the current order open the ordering
        // page; every other scan result stays on the home page.
        if (tableOrderingResult.Type is TableOrderingScannerResultType.OrderStarted or TableOrderingScannerResultType.SeatChanged)
        {
            await _navigationService.NavigateToAsync<OrderingModule.ViewModels.OrderViewModel>();
        }
    }

    /// <summary>
    /// Same as the table scan, except the seat scanner receives no location.
    /// </summary>
    private async Task OnScanSeatQrCodeCommandAsync()
    {
        var tableOrderingResult = await _tableOrderingService.TryScanSeatQrCodeAsync(TableOrderingType);

        if (tableOrderingResult.Type is TableOrderingScannerResultType.OrderStarted or TableOrderingScannerResultType.SeatChanged)
        {
            await _navigationService.NavigateToAsync<OrderingModule.ViewModels.OrderViewModel>();
        }
    }

    /// <summary>
    /// Rescans a seat for an order that has already been placed; the result is ignored and the user
    /// stays on the home page.
    /// </summary>
    private async Task OnChangeSeatInPlacedOrderCommandAsync()
    {
        await _tableOrderingService.TryScanSeatQrCodeAsync(TableOrderingType.ChangeSeatInPlacedOrder);
    }

    private void OnWalletTapCommand()
    {
        // Toggles the wallet state: InGame becomes TapToPlay, and any other value, including the
        // default, becomes InGame.
        WalletState = WalletState == WalletComponentState.InGame ? WalletComponentState.TapToPlay : WalletComponentState.InGame;
    }

    private async Task OnGoToRewardsPageAsync()
    {
        await _navigationService.NavigateToAsync<RewardsViewModel>();
    }

    private async Task OnSignUpCommandAsync()
    {
        await _popupService.ShowPopupAsync<LogInSignUpViewModel, LogInSignUpNavigationModel>(new LogInSignUpNavigationModel(LogInSignUpTab.SignUp));
    }

    /// <summary>
    /// Passes the current placed order to the failed order details popup.
    /// </summary>
    private async Task OnOpenPaymentFailedOrderCommandAsync()
    {
        await _popupService.ShowPopupAsync<FailedOrderDetailsViewModel, CurrentlyPlacedOrder>(CurrentlyPlacedOrder);
    }

    /// <summary>
    /// Checks a guest's placed order and clears it if it has been cancelled.
    /// </summary>
    private async Task CheckGuestOrderStatusAsync()
    {
        // There is nothing to check without a placed order, and logged-in members are skipped.
        if (CurrentlyPlacedOrder == null || IsMemberLogged)
        {
            return;
        }

        // CurrentlyPlacedOrder.OnlineOrder must be non-null, since its Id is read here.
        var status = await _orderingService.GetOnlineOrderStatusAsync(CurrentlyPlacedOrder.OnlineOrder.Id, _cancellationToken);

        // A cancelled guest order is cleared by pushing null, which removes it from
        // the home page.
        if (status is OnlineOrderStatus.Canceled)
        {
            _currentlyPlacedOrderSubject.OnNext(null!);
        }
    }

    /// <summary>
    /// Waits three seconds before asking for location permission, so the prompt appears after the
    /// home page is shown.
    /// </summary>
    private async Task RequestForLocationPermissionAsync()
    {
        await AsyncStatics.DelayAsync(TimeSpan.FromSeconds(3), default);
        await _geoLocationService.RequestForLocationPermissionAsync();
    }

    /// <summary>
    /// Pushing null through the shared subject clears CurrentlyPlacedOrder through the subscription
    /// set up in SubscribeToObservables.
    /// </summary>
    private void OnDismissFailedOrderCommand()
    {
        _currentlyPlacedOrderSubject.OnNext(null!);
    }

    /// <summary>
    /// Replaces the whole Offers list with five fixed entries, each built with true and two null
    /// arguments.
    /// </summary>
    private void FillOffersCollection()
    {
        Offers.ReplaceWith(new List<OfferModel>
        {
            new OfferModel("Offer name if it goes over 2 lines", "Fresh and energising smoothies guaranteed to " +
                                          "make you feel rejuvenated and youthful as ever! Try...", true, null, null),
            new OfferModel("1 line offer heading", "Fresh and energising smoothies guaranteed to " +
                                                   "make you feel rejuvenated and youthful as ever! Try...", true, null, null),
            new OfferModel("Offer name if it goes over 2 lines", "Fresh and energising smoothies guaranteed to " +
                                                                 "make you feel rejuvenated and youthful as ever! Try...", true, null, null),
            new OfferModel("1 line offer heading", "Fresh and energising smoothies guaranteed to " +
                                                   "make you feel rejuvenated and youthful as ever! Try...", true, null, null),
            new OfferModel("1 line offer heading", "Fresh and energising smoothies guaranteed to " +
                                                   "make you feel rejuvenated and youthful as ever! Try...", true, null, null),
        });
    }

    /// <summary>
    /// Shows the arrival popup for the placed order's online order Id; a placed order must exist,
    /// and the setup model is passed on with its nullability suppressed.
    /// </summary>
    private async Task OnArrivalCommandAsync(MessageOnArrivalSetupModel? messageOnArrivalSetupModel)
    {
        var result = await _popupService.ShowPopupAsync<ArrivalInfoViewModel, ArrivalInfoNavigationModel, ArrivalInfoResultModel>(new ArrivalInfoNavigationModel(messageOnArrivalSetupModel!, CurrentlyPlacedOrder.OnlineOrder.Id));

        if (result.MessageSent)
        {
            // Records on the shared subject that the arrival message was sent, and only when the
            // popup reports it was.
            _currentlyPlacedOrderSubject.SaveArrivalMessageSent(result.MessageSent);
        }
    }

    /// <summary>
    /// Disposes once: the _isDisposed guard makes repeated calls return early.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            // Ends every subscription, including the nested table-ordering ones.
            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    /// <summary>
    /// Public entry point that always disposes managed subscriptions.
    /// </summary>
    public void Dispose()
    {
        Dispose(disposing: true);
    }
}
