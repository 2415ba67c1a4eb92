/*
 * Feeds a home dashboard screen by turning shared observable streams and services into bindable
 * properties, and by exposing commands that open popups, navigate to the order page or publish
 * onto shared subjects. The constructor stores its services, creates the commands, reads the
 * feature flags once and then wires the subscriptions, so those flags must be set before
 * SubscribeToObservables runs. The subscriptions keep the member, the placed and latest orders,
 * the top promotions, a nearby orderable location, virtual brands, the dashboard sections and the
 * rewards count current. Every subscription is added to one CompositeDisposable, which Dispose
 * releases. InitializeAsync only asks for location permission after a short delay.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.LoyaltyApp;
using ApiService.Services.Subjects;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Models;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Models;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Collections.Concurrent;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Extensions.Subjects;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Subjects;
using NORRATEC.Services.Subjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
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
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.RewardsModule.Interfaces;
using SolbeLio.RewardsModule.ViewModels;
using SolbeLio.StoresModule.Enums;
using SolbeLio.StoresModule.Interfaces;
using SolbeLio.StoresModule.NavigationModels;
using SolbeLio.StoresModule.ViewModels;

namespace SolbeLio.HomeModule.ViewModels
{
    public sealed partial class HomeViewModel : ShellViewModelBase, IDisposable, IInitialize
    {
        /// <summary>
        /// Is false while no member has been published, so bindings never need a null check on
        /// Member.
        /// </summary>
        public bool IsMemberLogged => Member?.IsMemberLogged ?? false;

        public SolbeLioMember Member
        {
            get => _member;
            // The extra callback raises a change for IsMemberLogged as well, because that property
            // is computed from Member and has no setter of its own to notify.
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
            // Table availability is derived here rather than stored separately, so it follows each
            // new nearby location. For example, with table ordering enabled, a location whose
            // order types include one of category ToSeat gives true, while a null location gives
            // false.
            private set => SetProperty(ref _nearbyLocation, value, onChanged: () =>
            {
                // IsTableOrderingEnabled is read at this point, which is why the constructor sets
                // it before any subscription can assign NearbyLocation.
                if (IsTableOrderingEnabled)
                    IsTableOrderingAvailable = value?.OrderTypes.OfType<NorratecOrderTypeModel>().Any(orderType => orderType.Category == OrderTypeCategory.ToSeat) == true;
                else
                    IsTableOrderingAvailable = false;
            });
        }

        public bool IsTableOrderingAvailable
        {
            get => _isTableOrderingAvailable;
            private set => SetProperty(ref _isTableOrderingAvailable, value);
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

        /// <summary>
        /// Takes every collaborator by injection and passes the navigation, popup and shell-created
        /// dependencies on to the base class. The apiInfoSubject is read only here, so later
        /// changes to its value do not alter the feature flags of this instance.
        /// </summary>
        public HomeViewModel(
            IAppNavigationService navigationService,
            IPopupService popupService,
            ShellViewModelCreatedSubject shellViewModelCreatedSubject,
            INotificationToasterManager notificationToasterManager,
            ISolbeLioPromotionService promotionsService,
            AsyncHelper asyncHelper,
            IExternalBrowserService externalBrowserService,
            ISolbeLioOrderingService orderingService,
            ISolbeLioLocationService solbeLioLocationService,
            ISolbeLioMemberService solbeLioMemberService,
            SolbeLioMemberSubject solbeLioMemberSubject,
            CurrentlyPlacedOrderSubject currentlyPlacedOrderSubject,
            ISolbeLioLoyaltyAppService solbeLioLoyaltyAppService,
            ReorderingSubject reorderingSubject,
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
            ApiInfoSubject apiInfoSubject) : base(navigationService, popupService, shellViewModelCreatedSubject)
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
            _reorderingSubject = reorderingSubject;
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
            _solbeLioRewardsService = solbeLioRewardsService;

            // Must exist before SubscribeToObservables, because every subscription is attached to
            // it with DisposeWith.
            _disposable = new CompositeDisposable();
            // Concurrent executions are allowed, so a second pull-to-refresh starts another batch
            // of reloads instead of waiting for the first to finish.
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
            // The second argument makes the command's availability follow IsRewardsEnabled, which
            // is set from instance settings a few lines below.
            GoToRewardsPage = new AsyncRelayCommand(OnGoToRewardsPageAsync, () => IsRewardsEnabled);
            SignUpCommand = new AsyncRelayCommand(OnSignUpCommandAsync);
            OpenPaymentFailedOrderCommand = new AsyncRelayCommand(OnOpenPaymentFailedOrderCommandAsync);
            DismissFailedOrderCommand = new RelayCommand(OnDismissFailedOrderCommand);

            // Starts with an empty sequence so the UI has something to bind to before the
            // promotions stream first emits.
            Promotions = Enumerable.Empty<SolbeLioPromotion>();
            Offers = new ConcurrentObservableList<OfferModel>();

            // These flags come from the API feature list and the instance settings. They have to
            // be assigned before SubscribeToObservables, which checks IsTableOrderingEnabled to
            // decide whether the table-ordering streams are subscribed at all.
            IsTableOrderingEnabled = apiInfoSubject.Value.HasFeature(Feature.TableQrCodes);
            IsDiscountDollarsEnabled = apiInfoSubject.Value.HasFeature(Feature.FixedTotalDiscounts);
            IsToSeatDeliveryEnabled = solbeLioInstanceSettings.IsToSeatOrderingEnabled;
            IsWalletEnabled = solbeLioInstanceSettings.IsWalletEnabled;
            IsRewardsEnabled = solbeLioInstanceSettings.IsRewardsEnabled;
            ShowPointsAccountBalance = solbeLioInstanceSettings.ShowPointsAccountBalance;
            IsUsingStepProgressBar = solbeLioInstanceSettings.IsUsingStepProgressBar;
            HideOrderTracker = solbeLioInstanceSettings.HideOrderTracker;
            HideVirtualBrands = solbeLioInstanceSettings.HideVirtualBrandsOnDashboard;

            SubscribeToObservables();

            // The offers list is filled only when the instance setting allows it. Otherwise Offers
            // stays as the empty list created above.
            if (solbeLioInstanceSettings.AreOffersEnabled)
                FillOffersCollection();
        }

        /// <summary>
        /// Awaits the delayed permission request, so initialization completes only after the delay
        /// and the permission prompt have both finished.
        /// </summary>
        public async Task InitializeAsync()
        {
            await RequestForLocationPermissionAsync();
        }

        /// <summary>
        /// Each stream below writes into one bindable property and is registered for disposal. The
        /// filters decide when a section is shown at all: if a filter never passes, the matching
        /// property keeps its previous or default value.
        /// </summary>
        private void SubscribeToObservables()
        {
            _latestOrderSubject.Subscribe(latestOrder => LatestOrder = latestOrder).DisposeWith(_disposable);
            _solbeLioMemberSubject.Subscribe(member => Member = member).DisposeWith(_disposable);

            _solbeLioLoyaltyProgramsSubject.Subscribe(loyaltyPrograms =>
            {
                // A null program list and an empty one both count as having no loyalty programs.
                HasLoyaltyPrograms = !loyaltyPrograms.IsNullOrEmpty();
            }).DisposeWith(_disposable);

            // Keeps only the two promotions with the highest Id. For example, Ids 3, 7 and 5 give
            // the list 7, 5. ToList fixes the result, so the binding does not re-run the query.
            _promotionsService.GetPromotions(_cancellationToken)
                .Subscribe(promotions => Promotions = promotions
                .OrderByDescending(promotion => promotion.Id).Take(2).ToList())
                .DisposeWith(_disposable);

            // The location list is re-evaluated each time the position stream settles for 100 ms.
            // CombineLatest produces nothing until both the locations and at least one position
            // have arrived. From the locations that can order now, the closest by Distance is
            // chosen, and FirstOrDefault yields null when none qualify.
            _solbeLioLocationService
                .GetLocations(_cancellationToken)
                .CombineLatest(
                    _positionChangedSubject.Throttle(TimeSpan.FromMilliseconds(100)),
                    (locations, _) => locations)
                .Select(locations => locations
                    .Where(location => location.CanOrderNow)
                    .OrderBy(location => location.Distance)
                    .FirstOrDefault())
                .Subscribe(OnNearestLocationChanged)
                .DisposeWith(_disposable);

            _currentlyPlacedOrderSubject
                .Subscribe(currentlyPlacedOrder => CurrentlyPlacedOrder = currentlyPlacedOrder)
                .DisposeWith(_disposable);

            _solbeLioLoyaltyAppService.GetVirtualBrands(_cancellationToken)
                .Subscribe(virtualBrands => VirtualBrands = virtualBrands)
                .DisposeWith(_disposable);

            // The For You section is rebuilt only when the app settings have at least one tile and
            // a logged-in member has been published. StartWith on the brand stream lets the
            // section appear before virtual brands arrive, using a null brand list at first. A
            // later logout is filtered out, so it does not clear a section already built.
            _solbeLioAppSettingsService
                .GetAppSettings(_cancellationToken)
                .Where(appSettings => appSettings?.DashboardForYouSection?.Tiles?.Any() == true)
                .CombineLatest(
                    _solbeLioLoyaltyAppService.GetVirtualBrands(_cancellationToken).StartWith(default(IReadOnlyCollection<SolbeLioVirtualBrand>)),
                    (appSettings, virtualBrands) => (appSettings, virtualBrands))
                .CombineLatest(
                    _solbeLioMemberSubject.Where(member => member?.IsMemberLogged ?? false),
                    (tuple, _) => (tuple.appSettings, tuple.virtualBrands))
                .Subscribe(tuple => ForYouSectionDesignModel = new ForYouSectionDesignModel(tuple.appSettings.DashboardForYouSection, tuple.virtualBrands))
                .DisposeWith(_disposable);

            // The call-out section appears only when the settings contain the section with a
            // non-empty customer-facing name and at least one tile. Settings that fail this check
            // leave the previous CallOutSection in place.
            _solbeLioAppSettingsService
                .GetAppSettings(_cancellationToken)
                .Where(appSettings => appSettings?.DashboardCallOutSection != null
                    && !string.IsNullOrEmpty(appSettings.DashboardCallOutSection.CustomerFriendlyName)
                    && !appSettings.DashboardCallOutSection.Tiles.IsNullOrEmpty())
                .Subscribe(appSettings => CallOutSection = new DashboardCallOutSectionDesignModel(appSettings.DashboardCallOutSection))
                .DisposeWith(_disposable);

            // When rewards are disabled, nothing is subscribed and RewardsCount stays at its
            // default of 0.
            if (_solbeLioInstanceSettings.IsRewardsEnabled)
            {
                _solbeLioRewardsService.ObserveActiveRewards(_cancellationToken)
                    .Subscribe(rewards => RewardsCount = rewards.Count)
                    .DisposeWith(_disposable);
            }

            // Both table-ordering streams are subscribed only when the TableQrCodes feature was
            // present at construction.
            if (IsTableOrderingEnabled)
            {
                // A start-order model that already has a selected seat switches the scan action to
                // changing the seat of the placed order. A null model or one without a seat falls
                // back to scanning a table QR code.
                _solbeLioCurrentOrder.StartOrderObservable
                    .Subscribe(startOrderModel => TableOrderingType = startOrderModel?.SelectedSeatPosition != null ? TableOrderingType.ChangeSeatInPlacedOrder : TableOrderingType.ScanTableQrCode)
                    .DisposeWith(_disposable);

                // Each table-ordering event is handled by the async handler below through
                // SubscribeTask. The second parameter of the callback is ignored.
                _tableOrderingSubject.SubscribeTask((startOrderModel, _) => OnTableOrderedAsync(startOrderModel))
                    .DisposeWith(_disposable);
            }
        }

        /// <summary>
        /// A null model is ignored. Otherwise the handler tries to start an order and reacts only
        /// to two outcomes; any other response leaves the screen unchanged.
        /// </summary>
        private async Task OnTableOrderedAsync(TableOrderingStartOrderModel startOrderModel)
        {
            if (startOrderModel == null)
                return;

            var result = await _tableOrderingStartOrderService.TryStartNewOrderAsync(startOrderModel);

            switch (result)
            {
                case TableOrderingStartOrderResponse.OrderStarted:
                    // Navigation is fired on the main thread without being awaited, so this
                    // handler returns without waiting for the order page to open.
                    _asyncHelper.FireTaskAndForget(() => _navigationService.NavigateToAsync<OrderViewModel>(), AsyncMode.MainThread);
                    break;

                case TableOrderingStartOrderResponse.StoreClosed:
                    await OnStoreClosedAsync();
                    break;
            }
        }

        /// <summary>
        /// Two popups run in sequence: first the store-closed notice, and only if it is accepted,
        /// the store picker. Navigation to the order page follows only when the picker reports that
        /// an order was started.
        /// </summary>
        private async Task OnStoreClosedAsync()
        {
            var popupResult = await _genericPopupService.ShowGenericPopupAsync(GenericPopupType.StoreClosed);

            if (popupResult != GenericPopupResult.Accept)
                return;

            var storesPopupResult = await _popupService.ShowPopupAsync<StoresViewModel, StoresPopupResultModel>();

            if (storesPopupResult.Result == StoresPopupResult.OrderStarted)
                await _navigationService.NavigateToAsync<OrderViewModel>();
        }

        /// <summary>
        /// Shows the call-out popup for the tapped tile and waits for its result.
        /// </summary>
        private async Task OnCallOutTileTappedCommandAsync(DashboardCallOutSectionTileDesignModel tile)
        {
            var callOutResult = await _popupService.ShowPopupAsync<CallOutViewModel, CallOutNavigationModel, CallOutResultModel>(new CallOutNavigationModel(tile));

            // The profile navigation and the sign-up popup are started together and then awaited
            // together, so neither waits for the other to finish before beginning.
            if (callOutResult.ShouldNavigateToSignUpPage)
            {
                Task navAccountTask = _navigationService.NavigateToAsync<ProfileViewModel>();

                Task loginTask = _popupService.ShowPopupAsync<LogInSignUpViewModel, LogInSignUpNavigationModel>(new LogInSignUpNavigationModel(LogInSignUpTab.SignUp));

                await Task.WhenAll(navAccountTask, loginTask);
            }
        }

        private async Task OnMorePromotionsCommandAsync()
        {
            var result = await _popupService.ShowPopupAsync<AllPromotionsViewModel, PromotionResultModel>();

            if (result.ShouldStartOrder)
                await _navigationService.NavigateToAsync<OrderViewModel>();
        }

        private async Task OnResendEmailCommandAsync()
        {
            // Dereferences Member.Email, so the command assumes a member has already been
            // published by the member subject.
            var isSent = await _solbeLioMemberService.ResendMemberEmailConfirmationAsync(Member.Email, _cancellationToken);

            var toasterState = isSent ? ToasterState.Success : ToasterState.Error;

            var toasterMessage = isSent ? TextResources.HomePageEmailResentText : TextResources.GenericErrorText;

            // The toast is fired without being awaited, and the command finishes as soon as the
            // success or error text has been chosen from the resend result.
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(toasterState, toasterMessage));
        }

        /// <summary>
        /// Only a location within the distance threshold counts as nearby. A null location, or one
        /// without a distance, clears NearbyLocation.
        /// </summary>
        private void OnNearestLocationChanged(SolbeLioLocationModel nearestLocation)
        {
            if (nearestLocation?.Distance == null)
                NearbyLocation = null;
            else
            {
                // The threshold depends on the instance's unit system. For example, a Distance of
                // 0.04 passes the metric limit of 0.05 but fails the other limit of 0.031, which
                // would leave NearbyLocation null.
                var isNearestLocation = _solbeLioInstanceSettings.IsMetricSystem ? nearestLocation.Distance < 0.05 : nearestLocation.Distance < 0.031;
                NearbyLocation = isNearestLocation ? nearestLocation : null;
            }
        }

        /// <summary>
        /// Opens the promotion popup for the tapped promotion, and goes to the order page only if
        /// the popup result asks to start an order.
        /// </summary>
        private async Task OnPromotionClickedAsync(SolbeLioPromotion model)
        {
            var promotionResult = await _popupService.ShowPopupAsync<PromotionViewModel, PromotionNavigationModel, PromotionResultModel>(new PromotionNavigationModel(model));

            if (promotionResult.ShouldStartOrder)
                await _navigationService.NavigateToAsync<OrderViewModel>();
        }

        /// <summary>
        /// Builds one batch of reload tasks based on the member state, awaits them all, and then
        /// clears IsRefreshing to stop the refresh indicator. For example, a null member gives
        /// three tasks: promotions, locations and the guest order check. A logged-in member gives
        /// five: promotions, locations, the member, the latest order and the active rewards.
        /// </summary>
        private async Task OnRefreshingCommandAsync()
        {
            var taskList = new List<Task>();

            taskList.Add(_promotionsService.GetPromotionsAsync(_cancellationToken, true));
            taskList.Add(_solbeLioLocationService.GetLocationsAsync(_cancellationToken, true));
            // A non-null member that is not logged in reloads only the member record. The guest
            // order check runs only when no member has been published at all.
            if (Member != null)
            {
                taskList.Add(_solbeLioMemberService.GetMemberAsync(_cancellationToken, true));
                if(Member.IsMemberLogged)
                {
                    taskList.Add(_orderingService.GetLatestOrderAsync(_cancellationToken, true));
                    taskList.Add(_solbeLioRewardsService.GetActiveRewardsAsync(_cancellationToken, true));
                }
            }
            else
                taskList.Add(CheckGuestOrderStatusAsync());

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
        /// Passes the current LatestOrder to the details popup, and navigates to the order page
        /// only when the popup reports a reorder.
        /// </summary>
        private async Task OpenLatestOrderDetailsAsync()
        {
            var latestOrderResult = await _popupService.ShowPopupAsync<LatestOrderViewModel, LatestOrderNavigationModel, LatestOrderResultModel>(new LatestOrderNavigationModel(LatestOrder));

            if (latestOrderResult.IsReordered)
                await _navigationService.NavigateToAsync<OrderViewModel>();
        }

        /// <summary>
        /// The latest order is published on the reordering subject before navigation begins, so it
        /// is already there when the order page starts.
        /// </summary>
        private async Task OrderLatestOrderAgainAsync()
        {
            _reorderingSubject.OnNext(LatestOrder);

            await _navigationService.NavigateToAsync<OrderViewModel>();
        }

        private async Task OnOrderSummaryGetDirectionsCommandAsync()
        {
            await _mapService.OpenMapsAsync(CurrentlyPlacedOrder.Location.ToOpenMapArgs());
        }

        private async Task OpenMemberCardAsync()
        {
            await _popupService.ShowPopupAsync<MemberCardViewModel>();
        }

        /// <summary>
        /// Here the order is reversed compared with reordering: navigation is awaited first, and
        /// the selected brand is published afterwards.
        /// </summary>
        private async Task OnVirtualBrandTappedCommandAsync(SolbeLioVirtualBrand selectedVirtualBrand)
        {
            await _navigationService.NavigateToAsync<OrderViewModel>();

            _selectedVirtualBrandSubject.OnNext(selectedVirtualBrand);
        }

        /// <summary>
        /// As with brands, the order page is opened first and the tapped For You tile is published
        /// after navigation completes.
        /// </summary>
        private async Task OnForYouProductTappedAsync(ForYouSectionTileDesignModel forYouSectionTileDesignModel)
        {
            await _navigationService.NavigateToAsync<OrderViewModel>();

            _productToDisplaySubject.OnNext(forYouSectionTileDesignModel);
        }

        /// <summary>
        /// The scan uses the current TableOrderingType and NearbyLocation. For the last two
        /// arguments it passes null and false.
        /// </summary>
        private async Task OnScanTableQrCodeCommandAsync()
        {
            var response = await _tableOrderingService.TryScanTableQrCodeAsync(TableOrderingType, NearbyLocation, null, false);

            // Navigation happens only when an order was started or a seat was changed. Every other
            // scanner result is ignored.
            switch (response.Type)
            {
                case TableOrderingScannerResultType.OrderStarted:
                case TableOrderingScannerResultType.SeatChanged:
                    await _navigationService.NavigateToAsync<OrderViewModel>();
                    break;
            }
        }

        private async Task OnScanSeatQrCodeCommandAsync()
        {
            var response = await _tableOrderingService.TryScanSeatQrCodeAsync(TableOrderingType);

            switch (response.Type)
            {
                case TableOrderingScannerResultType.OrderStarted:
                case TableOrderingScannerResultType.SeatChanged:
                    await _navigationService.NavigateToAsync<OrderViewModel>();
                    break;
            }
        }

        /// <summary>
        /// Always scans in change-seat mode, whatever TableOrderingType is. The result is
        /// discarded, so this command never navigates.
        /// </summary>
        private async Task OnChangeSeatInPlacedOrderCommandAsync()
        {
            _ = await _tableOrderingService.TryScanSeatQrCodeAsync(TableOrderingType.ChangeSeatInPlacedOrder);
        }

        /// <summary>
        /// Toggles between InGame and Idle. Any state other than InGame, including the default
        /// value, moves to InGame.
        /// </summary>
        private void OnWalletTapCommand()
        {
            WalletState = WalletState == WalletComponentState.InGame
                ? WalletComponentState.Idle
                : WalletComponentState.InGame;
        }

        private async Task OnGoToRewardsPageAsync()
        {
            await _navigationService.NavigateToAsync<RewardsViewModel>();
        }

        private async Task OnSignUpCommandAsync()
        {
            await _popupService.ShowPopupAsync<LogInSignUpViewModel, LogInSignUpNavigationModel>(new LogInSignUpNavigationModel(LogInSignUpTab.SignUp));
        }

        private async Task OnOpenPaymentFailedOrderCommandAsync()
        {
            // Passes the current placed order to the failed-order popup as its argument.
            await _popupService.ShowPopupAsync<FailedOrderDetailsViewModel, CurrentlyPlacedOrder>(CurrentlyPlacedOrder);
        }

        /// <summary>
        /// Checks only a guest's placed order: the check stops early when there is no placed order
        /// or when a member is logged in.
        /// </summary>
        private async Task CheckGuestOrderStatusAsync()
        {
            if (CurrentlyPlacedOrder == null || IsMemberLogged)
                return;

            var orderStatus = await _orderingService.GetOnlineOrderStatusAsync(CurrentlyPlacedOrder.OnlineOrder.Id, _cancellationToken);

            // A finished order, whether Complete or Cancelled, is cleared by publishing null. The
            // CurrentlyPlacedOrder subscription then sets the property to null, which hides the
            // order from the dashboard.
            if (orderStatus is OnlineOrderStatus.Complete
                or OnlineOrderStatus.Cancelled)
            {
                _currentlyPlacedOrderSubject.OnNext(null);
            }
        }

        /// <summary>
        /// Delays the permission request by three seconds through the async helper, then asks the
        /// geolocation service for location permission.
        /// </summary>
        private async Task RequestForLocationPermissionAsync()
        {
            await _asyncHelper.DelayAsync(TimeSpan.FromSeconds(3));

            await _geoLocationService.RequestForLocationPermissionAsync();
        }

        /// <summary>
        /// Publishing null clears the placed order for every subscriber of the subject, not only
        /// for this screen.
        /// </summary>
        private void OnDismissFailedOrderCommand()
        {
            _currentlyPlacedOrderSubject.OnNext(null);
        }

        /// <summary>
        /// Replaces the whole Offers list with five fixed entries. All five pass true as their
        /// third argument.
        /// </summary>
        private void FillOffersCollection()
        {
            Offers.ReplaceWith(new List<OfferModel>
            {
                new OfferModel("Offer name if it goes over 2 lines", "Fresh and energising smoothies guaranteed to make you feel rejuvenated and youthful as ever! Try...", true),
                new OfferModel("1 line offer heading", "Fresh and energising smoothies guaranteed to make you feel rejuvenated and youthful as ever! Try...", true),
                new OfferModel("Offer name if it goes over 2 lines", "Fresh and energising smoothies guaranteed to make you feel rejuvenated and youthful as ever! Try...", true),
                new OfferModel("1 line offer heading", "Fresh and energising smoothies guaranteed to make you feel rejuvenated and youthful as ever! Try...", true),
                new OfferModel("1 line offer heading", "Fresh and energising smoothies guaranteed to make you feel rejuvenated and youthful as ever! Try...", true)
            });
        }

        /// <summary>
        /// The _isDisposed flag makes repeated calls harmless. Disposing the composite ends every
        /// subscription created in SubscribeToObservables.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            if (disposing)
                _disposable.Dispose();

            _isDisposed = true;
        }

        /// <summary>
        /// Calls the private overload with disposing set to true, so the composite disposable and
        /// all of its subscriptions are released.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
}
