/*
 * Drives the ordering page: it shows the online menus of the current order, filters them by search
 * text and nutritional preferences, moves between a Main and a Details page state, and opens
 * products, menu flows and favourites. The constructor creates empty collections and commands,
 * then subscribes to shared subjects for order start, menus, member, preferences, favourites and a
 * pending product to display. Those handlers and the commands share the menu lists, the flat item
 * list and the Details groups, so a new set of menus rebuilds everything that derives from them.
 * Page mode follows IsLoading, whether an order is set and whether any menu is shown.
 */
using System.Reactive;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using ApiService.DTO.Enums;
using ApiService.DTO.NutritionalPreferences;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Subjects;
using ReactiveUI;
using SolbeLio.CommonModule.Enums;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Cart;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Models.TableOrdering;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Assignments;
using SolbeLio.OrderingModule.DesignModels;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Extensions;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.Subjects;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Extensions;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Models.Events;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;
using IMitarelDispatcher = MITAREL.Core.Abstractions.Interfaces.IMitarelDispatcher;
using TimeSpan = System.TimeSpan;

namespace SolbeLio.OrderingModule.ViewModels;

public sealed class OrderViewModel : ShellViewModelBase, IDisposable
{
    /// <summary>
    /// Id given to the synthetic "my preferences" filter. Any preference carrying this id is
    /// treated as that filter and never adds dietary tag ids of its own.
    /// </summary>
    private const int MemberPreferencesFilterId = 0;
    /// <summary>
    /// Holds the subscriptions made by SubscribeToObservables and SubscribeToSearchTextChanged.
    /// They are released together in Dispose(bool).
    /// </summary>
    private readonly CompositeDisposable _disposable;
    private readonly SelectedVirtualBrandSubject _selectedVirtualBrandSubject;
    private readonly ProductToDisplaySubject _productToDisplaySubject;
    private readonly SolbeLioNutritionalPreferencesSubject _nutritionalPreferencesSubject;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly IGenericPopupService _genericPopupService;
    private readonly ISolbeLioAppSettingsService _appSettingsService;
    private readonly IOrderConfigHelper _orderConfigHelper;
    private readonly IMitarelDispatcher _norratecDispatcher;
    private readonly PreselectedOnlineMenuSubject _preselectedOnlineMenuSubject;
    private readonly IMitarelAnalyticsService _mitarelAnalyticsService;
    private readonly ISolbeLioFavoritesService _favoritesService;
    private readonly FavouriteProductsSubject _favouriteProductsSubject;
    private readonly FavouriteMenuFlowsSubject _favouriteMenuFlowsSubject;
    private readonly SolbeLioOnlineMenusAssignment _solbeLioOnlineMenusAssignment;
    private readonly INotificationToasterManager _notificationToasterManager;
    private bool _isDisposed;
    private string _mainSearchText = string.Empty;
    private string _subSearchText = string.Empty;
    /// <summary>
    /// Stays empty until FillNutritionalPreferences runs with a logged-in member who has
    /// preferences and a non-empty filter name. HandleMemberNutritionalFilter reads it to find the
    /// preferences that the member filter toggles.
    /// </summary>
    private IEnumerable<SolbeLioMemberNutritionalPreferenceModel> _memberNutritionalPreferences;
    /// <summary>
    /// Flat list of every item in the current menus, rebuilt in AfterOnlineMenuChangedAsync.
    /// TryShowProductToDisplayAsync looks items up in it by id, and the favourites service receives
    /// it with each request.
    /// </summary>
    private IList<SolbeLioOnlineMenuItemModel> _allMenuItems;
    /// <summary>
    /// Latest value from the member subject, which can be null. It is checked with IsMemberLogged
    /// before favourites are fetched and before the member filter is added.
    /// </summary>
    private SolbeLioMember _member;
    /// <summary>
    /// Groups currently shown on the Details page. GoToMenuGroupAsync and
    /// OnShowRecommendedProductsCommandAsync set them, going back empties them, and both the sub
    /// search and the Details preference filter take them as their source.
    /// </summary>
    private IEnumerable<OnlineMenuGroupModel> _onlineMenuGroups;
    private OrderPageMode _pageMode;
    private IList<NutritionalPreferenceDesignModel> _nutritionalPreferences;
    private IList<NutritionalPreferenceDesignModel> _detailsViewNutritionalPreferences;
    private RecommendedProductsDesignModel _recommendedProducts;
    private string _detailsPageTitle;
    private bool _isLoading;
    private SolbeLioVirtualBrand? _selectedVirtualBrand;
    private OnlineMenuGroupModel? _selectedOnlineMenuGroup;
    private IEnumerable<INorratecCartItem> _favourites;

    public SolbeLioCurrentOrder CurrentOrder { get; }

    /// <summary>
    /// Shared by two flows: the main search writes its result groups here, and opening the Details
    /// page fills it with that page's groups, which the Details preference filter then narrows.
    /// </summary>
    public ConcurrentObservableList<OnlineMenuGroupModel> FilteredOnlineMenuGroups { get; }

    /// <summary>
    /// Result of the Details-page search. It is cleared whenever the trimmed sub search text is
    /// empty.
    /// </summary>
    public ConcurrentObservableList<OnlineMenuGroupModel> DetailsFilteredOnlineMenuGroups { get; }

    /// <summary>
    /// Online Menu used on ui.
    /// </summary>
    public ConcurrentObservableList<OnlineMenuModel> FilteredOnlineMenus { get; }

    /// <summary>All registered <see cref="VirtualBrandOnlineMenuModel"/>s.</summary>
    public IEnumerable<VirtualBrandOnlineMenuModel> VirtualBrandOnlineMenuModels => FilteredOnlineMenus.OfType<VirtualBrandOnlineMenuModel>();

    /// <summary>
    /// Requests a change between Main and Details. The handler registered in SubscribeToObservables
    /// stores the new state, so awaiting Handle only completes after CurrentPageState has changed.
    /// </summary>
    public Interaction<OrderPageState, Unit> StateChange { get; }

    /// <summary>
    /// Read by the can-execute checks of most commands: Main-only commands are blocked while
    /// Details is shown, and the reverse.
    /// </summary>
    public OrderPageState CurrentPageState { get; private set; }

    public OrderPageMode PageMode
    {
        get => _pageMode;
        private set => SetProperty(ref _pageMode, value);
    }

    public IList<NutritionalPreferenceDesignModel> NutritionalPreferences
    {
        get => _nutritionalPreferences;
        private set => SetProperty(ref _nutritionalPreferences, value);
    }

    public IList<NutritionalPreferenceDesignModel> DetailsViewNutritionalPreferences
    {
        get => _detailsViewNutritionalPreferences;
        private set => SetProperty(ref _detailsViewNutritionalPreferences, value);
    }

    public RecommendedProductsDesignModel RecommendedProducts
    {
        get => _recommendedProducts;
        private set => SetProperty(ref _recommendedProducts, value);
    }

    public string DetailsPageTitle
    {
        get => _detailsPageTitle;
        private set => SetProperty(ref _detailsPageTitle, value);
    }

    public bool IsLoading
    {
        get => _isLoading;
        // Passes RefreshPageMode with the setter, so every change of loading state also recomputes
        // PageMode.
        private set => SetProperty(ref _isLoading, value, RefreshPageMode);
    }

    public SolbeLioVirtualBrand? SelectedVirtualBrand
    {
        get => _selectedVirtualBrand;
        set => SetProperty(ref _selectedVirtualBrand, value);
    }

    public OnlineMenuGroupModel? SelectedOnlineMenuGroup
    {
        get => _selectedOnlineMenuGroup;
        set => SetProperty(ref _selectedOnlineMenuGroup, value);
    }

    public IEnumerable<INorratecCartItem> Favourites
    {
        get => _favourites;
        private set => SetProperty(ref _favourites, value);
    }

    public string MainSearchText
    {
        get => _mainSearchText;
        set => SetProperty(ref _mainSearchText, value);
    }

    public string SubSearchText
    {
        get => _subSearchText;
        set => SetProperty(ref _subSearchText, value);
    }

    public ICommand GoBackToMainPageCommand { get; }

    public ICommand VirtualBrandPageSelectedCommand { get; }

    public ICommand VirtualBrandSeeAllCommand { get; }

    public ICommand SubPageTappedCommand { get; }

    public ICommand RegularOnlineMenuSeeAllCommand { get; }

    public ICommand ShowRecommendedProductsCommand { get; }

    public ICommand ShowMenuItemCommand { get; }

    public ICommand OpenOrderConfigCommand { get; }

    public ICommand AddFavouriteToCartCommand { get; }

    public ICommand NutritionalPreferenceSelectedCommand { get; }

    public ICommand DetailsViewNutritionalPreferenceSelectedCommand { get; }

    public ICommand GroupSelectedCommand { get; }

    /// <summary>
    /// Only stores dependencies and builds state. Subscribing happens last because replayed subject
    /// values can reach handlers straight away, and those handlers need the collections and
    /// commands to exist first.
    /// </summary>
    public OrderViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        ShellViewModelCreatedSubject shellViewModelCreatedSubject,
        SelectedVirtualBrandSubject selectedVirtualBrandSubject,
        SolbeLioCurrentOrder currentOrder,
        SolbeLioMemberSubject solbeLioMemberSubject,
        ProductToDisplaySubject productToDisplaySubject,
        SolbeLioNutritionalPreferencesSubject nutritionalPreferencesSubject,
        IGenericPopupService genericPopupService,
        ISolbeLioAppSettingsService appSettingsService,
        IOrderConfigHelper orderConfigHelper,
        IMitarelDispatcher norratecDispatcher,
        PreselectedOnlineMenuSubject preselectedOnlineMenuSubject,
        IMitarelAnalyticsService mitarelAnalyticsService,
        ISolbeLioFavoritesService favoritesService,
        FavouriteProductsSubject favouriteProductsSubject,
        FavouriteMenuFlowsSubject favouriteMenuFlowsSubject,
        SolbeLioOnlineMenusAssignment solbeLioOnlineMenusAssignment,
        INotificationToasterManager notificationToasterManager)
        : base(navigationService, popupService, shellViewModelCreatedSubject)
    {
        _selectedVirtualBrandSubject = selectedVirtualBrandSubject;
        CurrentOrder = currentOrder;
        _productToDisplaySubject = productToDisplaySubject;
        _nutritionalPreferencesSubject = nutritionalPreferencesSubject;
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _genericPopupService = genericPopupService;
        _appSettingsService = appSettingsService;
        _orderConfigHelper = orderConfigHelper;
        _norratecDispatcher = norratecDispatcher;
        _preselectedOnlineMenuSubject = preselectedOnlineMenuSubject;
        _mitarelAnalyticsService = mitarelAnalyticsService;
        _favoritesService = favoritesService;
        _favouriteProductsSubject = favouriteProductsSubject;
        _favouriteMenuFlowsSubject = favouriteMenuFlowsSubject;
        _solbeLioOnlineMenusAssignment = solbeLioOnlineMenusAssignment;
        _notificationToasterManager = notificationToasterManager;
        _disposable = [];

        FilteredOnlineMenuGroups = [];
        DetailsFilteredOnlineMenuGroups = [];
        FilteredOnlineMenus = [];
        StateChange = new();
        // The page starts in Loading mode, and stays there until a menu change or a failed order
        // start ends it.
        IsLoading = true;
        Favourites = new List<INorratecCartItem>();
        NutritionalPreferences = new List<NutritionalPreferenceDesignModel>();
        DetailsViewNutritionalPreferences = new List<NutritionalPreferenceDesignModel>();
        _allMenuItems = new List<SolbeLioOnlineMenuItemModel>();
        _memberNutritionalPreferences = Enumerable.Empty<SolbeLioMemberNutritionalPreferenceModel>();

        // The can-execute checks split the commands by page state. ShowMenuItem, OpenOrderConfig,
        // AddFavouriteToCart and GroupSelected have no check and work in both states.
        GoBackToMainPageCommand = new AsyncRelayCommand(OnGoBackToMainPageCommandAsync, () => CurrentPageState == OrderPageState.Details);
        VirtualBrandPageSelectedCommand = new AsyncRelayCommand<OnlineMenuPageModel>(OnVirtualBrandPageSelectedCommandAsync, _ => CurrentPageState == OrderPageState.Main);
        VirtualBrandSeeAllCommand = new AsyncRelayCommand<OnlineMenuModel>(onlineMenuModel => OnVirtualBrandSeeAllCommandAsync(onlineMenuModel), _ => CurrentPageState == OrderPageState.Main);
        SubPageTappedCommand = new AsyncRelayCommand<OnlineMenuCategoryModel>(OnSubPageTappedCommandAsync, _ => CurrentPageState == OrderPageState.Main);
        RegularOnlineMenuSeeAllCommand = new AsyncRelayCommand<OnlineMenuPageModel>(onlineMenuPageModel => OnRegularOnlineMenuSeeAllCommandAsync(onlineMenuPageModel), _ => CurrentPageState == OrderPageState.Main);
        ShowRecommendedProductsCommand = new AsyncRelayCommand(OnShowRecommendedProductsCommandAsync, () => CurrentPageState == OrderPageState.Main);
        NutritionalPreferenceSelectedCommand = new RelayCommand<NutritionalPreferenceDesignModel>(OnNutritionalPreferenceSelectedCommand, _ => CurrentPageState == OrderPageState.Main);
        DetailsViewNutritionalPreferenceSelectedCommand = new RelayCommand<NutritionalPreferenceDesignModel>(OnDetailsViewNutritionalPreferenceSelectedCommand, _ => CurrentPageState == OrderPageState.Details);
        ShowMenuItemCommand = new AsyncRelayCommand<SolbeLioOnlineMenuItemModel>(OnShowMenuItemAsync);
        OpenOrderConfigCommand = new AsyncRelayCommand(OnOpenOrderConfigAsync);
        AddFavouriteToCartCommand = new RelayCommand<INorratecCartItem>(OnAddFavouriteToCartCommand);
        GroupSelectedCommand = new RelayCommand<OnlineMenuGroupModel?>(OnGroupSelectedCommand);

        // Must stay after all fields are assigned, since replayed values may run handlers during
        // this call.
        SubscribeToObservables();
    }

    /// <summary>
    /// With an order already set and loading finished, it applies any menu preselection made while
    /// the page was away, using the current menus. Without an order it shows Loading and asks the
    /// helper to start one.
    /// </summary>
    public override async Task OnNavigatedAsync()
    {
        await base.OnNavigatedAsync();

        if (CurrentOrder.IsSet)
        {
            if (!IsLoading)
            {
                await CheckAndGoToPreselectedOnlineMenuAsync(_solbeLioOnlineMenusAssignment.Subject.Value);
            }
        }
        else
        {
            IsLoading = true;

            var startOrderResult = await _orderConfigHelper.StartOrderAsync();
            // A failed start while still loading would otherwise leave the spinner forever. For
            // example, if StartOrderAsync returns false and IsLoading is still true, loading ends
            // and RefreshPageMode gives LocationNotSet.
            if (IsLoading || _productToDisplaySubject.Value != null)
            {
                if (!startOrderResult)
                {
                    IsLoading = false;
                }
            }
        }
    }

    /// <summary>
    /// Pushing null reaches the SelectedVirtualBrand property through its subscription, as well as
    /// any other subscriber of the subject.
    /// </summary>
    public void ClearSelectedVirtualBrand() => _selectedVirtualBrandSubject.OnNext(null);

    /// <summary>
    /// The state change runs first, so its handler resets the Details preferences and the sub
    /// search before the Details groups are dropped.
    /// </summary>
    public async Task OnGoBackToMainPageCommandAsync()
    {
        await StateChange.Handle(OrderPageState.Main);

        _onlineMenuGroups = Enumerable.Empty<OnlineMenuGroupModel>();
        FilteredOnlineMenuGroups.Clear();
    }

    private void SubscribeToObservables()
    {
        StateChange
            .RegisterHandler(interaction =>
            {
                // Records the state before anything else, because the commands' can-execute checks
                // read it.
                CurrentPageState = interaction.Input;
                if (interaction.Input == OrderPageState.Main)
                {
                    // Returning to Main resets the Details filters. The next Details page then
                    // opens unfiltered.
                    foreach (var detailsViewNutritionalPreference in DetailsViewNutritionalPreferences)
                    {
                        detailsViewNutritionalPreference.IsSelected = false;
                    }

                    SubSearchText = string.Empty;
                }

                // Handle only completes once an output has been set, so this line is required even
                // though Unit carries no data.
                interaction.SetOutput(Unit.Default);
            })
            .DisposeWith(_disposable);

        // With no order set, the initial value of the order start is skipped. With
        // an order already set, the current start model is replayed so the page mode and state
        // update straight away.
        if (!CurrentOrder.IsSet)
        {
            CurrentOrder.StartOrderObservable
                .SkipInitialValueIfBehaviorSubject()
                .SubscribeTask((startOrderModel, _) => OnStartOrderChangedAsync(startOrderModel))
                .DisposeWith(_disposable);
        }
        else
        {
            CurrentOrder.StartOrderObservable
                .SubscribeTask((startOrderModel, _) => OnStartOrderChangedAsync(startOrderModel))
                .DisposeWith(_disposable);
        }

        // Subscribed after the order start, so that when both are replayed (an order started
        // before this page was first shown) the menus come last and end the Loading it set.
        // When no menus are loaded yet, the initial empty value is skipped so the loading flow is
        // not run for an empty list. Otherwise the current menus are delivered at once and
        // processed like any later change.
        if (!_solbeLioOnlineMenusAssignment.Subject.Value.Any())
        {
            _solbeLioOnlineMenusAssignment.Subject
                .SkipInitialValueIfBehaviorSubject()
                .SubscribeTask(OnOnlineMenusChangedAsync)
                .DisposeWith(_disposable);
        }
        else
        {
            _solbeLioOnlineMenusAssignment.Subject
                .SubscribeTask(OnOnlineMenusChangedAsync)
                .DisposeWith(_disposable);
        }

        // Mirrors the subject into a bindable property.
        _selectedVirtualBrandSubject
            .Subscribe(selectedVirtualBrand => SelectedVirtualBrand = selectedVirtualBrand)
            .DisposeWith(_disposable);

        _solbeLioMemberSubject
            .Subscribe(OnMemberChanged)
            .DisposeWith(_disposable);

        // CombineLatest emits only after both sources have produced a value, then again on every
        // change of either one. FillNutritionalPreferences reads _member, which the member
        // subscription above has already set from its replay.
        _nutritionalPreferencesSubject
            .CombineLatest(_appSettingsService.GetAppSettings(_cancellationToken), static (nutritionalPreferences, appSettings) => (nutritionalPreferences, appSettings))
            .Subscribe(tuple => FillNutritionalPreferences(tuple.nutritionalPreferences, tuple.appSettings?.NutritionalPreferenceSetting))
            .DisposeWith(_disposable);

        // Fires whenever menus or the pending product change, but only with a product set and
        // menus present. TryShowProductToDisplayAsync clears the subject when it finishes, unless
        // a new order is being started, so the product is shown once.
        _solbeLioOnlineMenusAssignment.Subject
            .CombineLatest(_productToDisplaySubject, static (onlineMenus, promotionItem) => (onlineMenus, promotionItem))
            .Where(tuple => tuple.promotionItem != null && !tuple.onlineMenus.IsNullOrEmpty())
            .SubscribeTask((tuple, _) => TryShowProductToDisplayAsync(tuple.promotionItem))
            .DisposeWith(_disposable);

        // Every change of MainSearchText produces its trimmed value, which
        // SubscribeToSearchTextChanged throttles and applies.
        var mainSearchText = this
            .GetPropertyChangedObservable(nameof(MainSearchText))
            .Select(_ => MainSearchText.Trim());
        SubscribeToSearchTextChanged(mainSearchText, OnMainSearchTextUpdated);

        var subSearchText = this
            .GetPropertyChangedObservable(nameof(SubSearchText))
            .Select(_ => SubSearchText.Trim());
        SubscribeToSearchTextChanged(subSearchText, OnSubSearchTextUpdated);

        // Any change to favourite products, favourite menu flows or the member triggers a refresh.
        // The 0.3 s throttle merges bursts, such as a login updating several subjects, into one
        // request. The current menus are read from the subject at the time the refresh runs.
        _favouriteProductsSubject
            .CombineLatest(_favouriteMenuFlowsSubject)
            .CombineLatest(_solbeLioMemberSubject)
            .Throttle(TimeSpan.FromSeconds(0.3))
            .SubscribeTask((_, ct) => RefreshFavouritesDataAsync(_solbeLioOnlineMenusAssignment.Subject.Value, ct))
            .DisposeWith(_disposable);
    }

    /// <summary>
    /// Throttle emits on a timer, not on the UI thread, so the handler is dispatched to the main
    /// thread before it touches bound collections.
    /// </summary>
    private void SubscribeToSearchTextChanged(IObservable<string> textChangedObservable, Action<string> onSearchTextUpdated)
    {
        textChangedObservable
           .Throttle(AppConstants.SearchBarsThrottle)
           .DistinctUntilChanged()
           .Do(searchText =>
           {
               if (!string.IsNullOrEmpty(searchText))
               {
                   _mitarelAnalyticsService.LogEvent(new OnlineMenuSearchMitarelAnalyticsEvent(searchText));
               }
           })
           .Subscribe(text => _norratecDispatcher.BeginInvokeOnMainThread(() => onSearchTextUpdated.Invoke(text)))
           .DisposeWith(_disposable);
    }

    /// <summary>
    /// Filters the open Details groups by product name, ignoring case, and drops groups left empty.
    /// For example, Drinks{Cola, Water} and Food{Pizza} searched with "co" give only Drinks{Cola}.
    /// </summary>
    private void OnSubSearchTextUpdated(string searchText)
    {
        if (string.IsNullOrWhiteSpace(searchText))
        {
            DetailsFilteredOnlineMenuGroups.Clear();
            return;
        }

        DetailsFilteredOnlineMenuGroups.ReplaceWith(_onlineMenuGroups
            .Select(group => new OnlineMenuGroupModel(
                group.Id,
                group.Name,
                group.Where(item => item.ProductName.Contains(searchText, StringComparison.OrdinalIgnoreCase))))
            .Where(group => group.Any()));
    }

    /// <summary>
    /// Searches every page of every current menu, not just the menus shown after preference
    /// filtering, and keeps only groups with a match.
    /// </summary>
    private void OnMainSearchTextUpdated(string searchText)
    {
        if (string.IsNullOrWhiteSpace(searchText))
        {
            FilteredOnlineMenuGroups.Clear();
            return;
        }

        FilteredOnlineMenuGroups.ReplaceWith(_solbeLioOnlineMenusAssignment.Subject.Value
            .SelectMany(onlineMenu => GetFilteredMenuGroup(onlineMenu, searchText))
            .Where(group => group.Any()));
    }

    private static IEnumerable<OnlineMenuGroupModel> GetFilteredMenuGroup(OnlineMenuModel onlineMenuModel, string searchPhrase)
    {
        return onlineMenuModel.Pages
            .SelectMany(page => GetFittingGroups(page, searchPhrase));
    }

    /// <summary>
    /// A product name matches when it contains the phrase anywhere, ignoring case.
    /// </summary>
    private static IEnumerable<SolbeLioOnlineMenuItemModel> GetFittingItems(IEnumerable<SolbeLioOnlineMenuItemModel> items, string searchPhrase)
    {
        return items.Where(item => item.ProductName.Contains(searchPhrase, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// A page with categories yields one group per category that has matches. A page without
    /// categories becomes a single group under its own id and title. For example, a page with items
    /// Latte and Tea, searched with "lat", gives one group named after the page, holding Latte.
    /// </summary>
    private static IEnumerable<OnlineMenuGroupModel> GetFittingGroups(OnlineMenuPageModel page, string searchPhrase)
    {
        if (page.Categories.Any())
        {
            return page.Categories
                .Select(category => new OnlineMenuGroupModel(category.Id, category.Title, GetFittingItems(category.Items, searchPhrase)))
                .Where(group => group.Any());
        }

        // Materialised once, so the emptiness check and the group constructor do not each run the
        // filter again.
        var itemsGroup = GetFittingItems(page.Items, searchPhrase).ToReadOnlyList();
        if (!itemsGroup.Any())
        {
            return Enumerable.Empty<OnlineMenuGroupModel>();
        }

        return new OnlineMenuGroupModel(page.Id, page.Title, itemsGroup).Yield();
    }

    /// <summary>
    /// The item list must be rebuilt before the other two steps: the favourites request passes it
    /// along, and product lookups depend on it.
    /// </summary>
    private async Task AfterOnlineMenuChangedAsync(IReadOnlyList<OnlineMenuModel> onlineMenus, CancellationToken cancellationToken)
    {
        _allMenuItems = onlineMenus
            .SelectMany(menu => menu.AllItems)
            .ToList();

        await CheckAndGoToPreselectedOnlineMenuAsync(onlineMenus);

        await RefreshFavouritesDataAsync(onlineMenus, cancellationToken);
    }

    private void OnMemberChanged(SolbeLioMember? member)
    {
        _member = member;
    }

    private async Task RefreshFavouritesDataAsync(IReadOnlyList<OnlineMenuModel> onlineMenus, CancellationToken cancellationToken)
    {
        // Cleared first, so favourites from an earlier location or member never stay visible while
        // a fetch runs or when its conditions fail.
        Favourites = Enumerable.Empty<INorratecCartItem>().ToList();
        if (!CurrentOrder.IsSet || onlineMenus.IsNullOrEmpty() || !_member.IsMemberLogged())
        {
            return;
        }

        // Location and OrderType are dereferenced without checks; the IsSet check above is what
        // this line relies on.
        var favourites = await _favoritesService.GetFavoritesAsync(CurrentOrder.Location!.LocationNo, CurrentOrder.OrderType!.Id, _allMenuItems, cancellationToken);

        // When the token is cancelled during the fetch, the result is dropped and Favourites stays
        // empty.
        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        Favourites = favourites;
    }

    /// <summary>
    /// Finds the item by product id, or failing that by menu flow id, and opens it only when it is
    /// Available.
    /// </summary>
    private async Task TryShowProductToDisplayAsync(IProductToDisplay productToDisplay)
    {
        SolbeLioOnlineMenuItemModel? itemToShow = null;
        if (productToDisplay.ProductId != null)
        {
            itemToShow = _allMenuItems.FirstOrDefault(item => item.ProductId == productToDisplay.ProductId);
        }
        else if (productToDisplay.MenuFlowId != null)
        {
            itemToShow = _allMenuItems.FirstOrDefault(item => item.MenuFlowId == productToDisplay.MenuFlowId);
        }

        if (itemToShow is not { AvailabilityState: ProductExclusionState.Available })
        {
            // An item that is missing or unavailable shows a popup. If the user accepts and a new
            // order starts, the subject keeps its product, so the menus of that order fire the
            // combined subscription again and the lookup is retried. Otherwise the pending product
            // is cleared.
            var acceptResult = await _genericPopupService.ShowGenericPopupAsync(GenericPopupType.ItemUnavailable) == GenericPopupResult.Accept;
            if (acceptResult)
            {
                acceptResult = await _orderConfigHelper.StartOrderAsync();
            }

            if (acceptResult)
            {
                return;
            }

            _productToDisplaySubject.OnNext(null);
            return;
        }

        // Listens for cart additions only while the item popup is open, to tell whether the user
        // added the item. A promotion analytics event is logged only in that case.
        var itemAddedToCart = false;
        var itemAddedToCartSubscription = CurrentOrder.Cart.CartChangedObservable
            .OfType<CartItemAddedArgs>()
            .Subscribe(_ => itemAddedToCart = true);

        try
        {
            await OnShowMenuItemAsync(itemToShow);

            if (itemAddedToCart && productToDisplay.Type == ProductToDisplayType.Promotion)
            {
                _mitarelAnalyticsService.LogEvent(new PromotionItemAddedToCart(itemToShow.ToNorratecAnalyticsEventItemModel(CurrentOrder.Location!.LocationNo)));
            }

            _productToDisplaySubject.OnNext(null);
        }
        finally
        {
            // Disposed in every case, so later cart changes never write to the local flag.
            itemAddedToCartSubscription?.Dispose();
        }
    }

    /// <summary>
    /// Settings without preferences leave both lists unchanged. Otherwise the list is the member
    /// filter (id 0) first, when the member is logged in and has preferences and a filter name is
    /// set, followed by the settings preferences in ascending id order.
    /// </summary>
    private void FillNutritionalPreferences(IReadOnlyCollection<SolbeLioMemberNutritionalPreferenceModel> memberNutritionalPreferences, NutritionalPreferenceSetting nutritionalPreferenceSetting)
    {
        if (nutritionalPreferenceSetting?.Preferences?.Any() != true)
        {
            return;
        }

        var nutritionalPreferences = new List<NutritionalPreferenceDesignModel>();
        if (_member.IsMemberLogged() && !memberNutritionalPreferences.IsNullOrEmpty() && !string.IsNullOrEmpty(nutritionalPreferenceSetting.CustomerFriendlyFilterName))
        {
            nutritionalPreferences.Add(new NutritionalPreferenceDesignModel(
                new()
                {
                    CustomerFriendlyName = nutritionalPreferenceSetting.CustomerFriendlyFilterName,
                    Id = MemberPreferencesFilterId
                }));

            _memberNutritionalPreferences = memberNutritionalPreferences;
        }

        nutritionalPreferences.AddRange(nutritionalPreferenceSetting.Preferences
            .OrderBy(preference => preference.Id)
            .Select(preference => new NutritionalPreferenceDesignModel(preference)));

        NutritionalPreferences = new List<NutritionalPreferenceDesignModel>(nutritionalPreferences);
        // New instances are built from each Preference, so selections on the Details page never
        // share IsSelected with the main page list.
        DetailsViewNutritionalPreferences = [..nutritionalPreferences.Select(filter => new NutritionalPreferenceDesignModel(filter.Preference))];
    }

    private void OnNutritionalPreferenceSelectedCommand(NutritionalPreferenceDesignModel tappedPreference)
    {
        // Toggled before the tag ids are gathered, so the tap is already counted.
        tappedPreference.IsSelected = !tappedPreference.IsSelected;

        var selectedDietaryTagIds = GetSelectedDietaryTagIds(NutritionalPreferences, tappedPreference);

        // Filters from the full menu list rather than from the filtered list, so deselecting a
        // preference brings back menus that were hidden.
        FilteredOnlineMenus.ApplyNutritionalPreferencesFilters(selectedDietaryTagIds, _solbeLioOnlineMenusAssignment.Subject.Value);
    }

    private void OnDetailsViewNutritionalPreferenceSelectedCommand(NutritionalPreferenceDesignModel tappedPreference)
    {
        tappedPreference.IsSelected = !tappedPreference.IsSelected;

        var selectedDietaryTagIds = GetSelectedDietaryTagIds(DetailsViewNutritionalPreferences, tappedPreference);

        // The Details page filters its own open groups, not the menus.
        FilteredOnlineMenuGroups.ApplyNutritionalPreferencesFilters(selectedDietaryTagIds, _onlineMenuGroups);
    }

    /// <summary>
    /// First keeps the member filter in step with the tap, then collects the tags of every selected
    /// real preference without repeats. For example, Vegan with tags {1,2} and Gluten-free with
    /// tags {2,3} give {1,2,3}.
    /// </summary>
    private IEnumerable<long> GetSelectedDietaryTagIds(IList<NutritionalPreferenceDesignModel> nutritionalPreferences, NutritionalPreferenceDesignModel tappedPreference)
    {
        var myPreferencesPreference = nutritionalPreferences.FirstOrDefault(preference => preference.NutritionalPreferenceId == MemberPreferencesFilterId);
        if (myPreferencesPreference != null)
        {
            HandleMemberNutritionalFilter(nutritionalPreferences, tappedPreference, myPreferencesPreference);
        }

        return nutritionalPreferences
            .Where(preference => preference.IsSelected && preference.NutritionalPreferenceId != MemberPreferencesFilterId)
            .SelectMany(preference => preference.DietaryTagIds)
            .Distinct()
            .ToList();
    }

    /// <summary>
    /// Tapping the member filter copies its new selection onto every preference the member holds.
    /// Tapping any other preference recomputes the member filter instead. For example, with Vegan
    /// and Halal held, selecting both turns it on, and deselecting Halal turns it off.
    /// </summary>
    private void HandleMemberNutritionalFilter(IList<NutritionalPreferenceDesignModel> collectionToUpdate, NutritionalPreferenceDesignModel tappedPreference, NutritionalPreferenceDesignModel memberNutritionalPreferencesFilter)
    {
        var memberNutritionalPreferenceIds = _memberNutritionalPreferences
            .Select(memberPreference => memberPreference.NutritionalPreferenceId);

        // Lazy query, evaluated again at each use, so it sees the selection states current at that
        // point.
        var preferencesToUpdate = collectionToUpdate
            .Where(preference => memberNutritionalPreferenceIds.Contains(preference.NutritionalPreferenceId));

        if (tappedPreference == memberNutritionalPreferencesFilter)
        {
            foreach (var nutPreference in preferencesToUpdate)
            {
                nutPreference.IsSelected = memberNutritionalPreferencesFilter.IsSelected;
            }
        }
        else
        {
            // With no matching member preferences, All over an empty set returns true, so the
            // member filter becomes selected.
            memberNutritionalPreferencesFilter.IsSelected = AreSelectedPreferencesMatchMemberPreferences(collectionToUpdate, preferencesToUpdate);
        }
    }

    /// <summary>
    /// Extra selected preferences do not matter; only the member's own ones must all be selected.
    /// </summary>
    private static bool AreSelectedPreferencesMatchMemberPreferences(IEnumerable<NutritionalPreferenceDesignModel> collectionToUpdate, IEnumerable<NutritionalPreferenceDesignModel> memberFilters)
    {
        var selectedPreferences = collectionToUpdate.Where(preference => preference.IsSelected && preference.NutritionalPreferenceId != MemberPreferencesFilterId);
        return memberFilters.All(filter => selectedPreferences.Any(selectedPreference => selectedPreference.NutritionalPreferenceId == filter.NutritionalPreferenceId));
    }

    private async Task OnStartOrderChangedAsync(OrderStartedModel? startOrderModel)
    {
        // A null start model means the order was cleared: menus and recommendations are dropped.
        // Both branches leave Details, because its groups belong to the previous menus.
        if (startOrderModel == null)
        {
            FilteredOnlineMenus.Clear();
            // VirtualBrandOnlineMenuModels is computed from FilteredOnlineMenus and raises no
            // change of its own, so it is announced here.
            OnPropertyChanged(nameof(VirtualBrandOnlineMenuModels));
            RecommendedProducts = null;
            RefreshPageMode();
            if (CurrentPageState == OrderPageState.Details)
            {
                await OnGoBackToMainPageCommandAsync();
            }
        }
        else
        {
            // A new order starts loading; the menu change handler is what ends it.
            IsLoading = true;
            OnPropertyChanged(nameof(CurrentOrder));
            RefreshPageMode();
            if (CurrentPageState == OrderPageState.Details)
            {
                await OnGoBackToMainPageCommandAsync();
            }
        }
    }

    private async Task OnVirtualBrandPageSelectedCommandAsync(OnlineMenuPageModel? onlineMenuPageModel)
    {
        // Finds the menu that owns the tapped page, then opens that whole menu scrolled to the
        // page's id.
        var virtualBrandOnlineMenuModel = FilteredOnlineMenus.FirstOrDefault(onlineMenu => onlineMenu.Pages.Any(page => page == onlineMenuPageModel));

        await OnVirtualBrandSeeAllCommandAsync(virtualBrandOnlineMenuModel, onlineMenuPageModel?.Id);
    }

    private async Task OnVirtualBrandSeeAllCommandAsync(OnlineMenuModel virtualBrandOnlineMenuModel, int? scrollToGroupId = null)
    {
        // The whole menu becomes Details groups, titled with the menu name.
        var onlineMenuGroups = virtualBrandOnlineMenuModel.ToOnlineMenuGroups().ToList();

        await GoToMenuGroupAsync(onlineMenuGroups, virtualBrandOnlineMenuModel.Name, scrollToGroupId);
    }

    private void OnGroupSelectedCommand(OnlineMenuGroupModel? selectedGroup)
    {
        // Null selections are ignored, so the current group stays selected.
        if (selectedGroup == null)
        {
            return;
        }

        SelectedOnlineMenuGroup = selectedGroup;
    }

    private async Task OnSubPageTappedCommandAsync(OnlineMenuCategoryModel? onlineMenuCategoryModel)
    {
        // Finds the page that owns the tapped category, then opens that page scrolled to the
        // category.
        var onlineMenuPageModel = FilteredOnlineMenus
            .SelectMany(onlineMenu => onlineMenu.Pages)
            .FirstOrDefault(page => page.Categories.Any(category => category == onlineMenuCategoryModel));

        await OnRegularOnlineMenuSeeAllCommandAsync(onlineMenuPageModel, onlineMenuCategoryModel);
    }

    private async Task OnRegularOnlineMenuSeeAllCommandAsync(OnlineMenuPageModel? onlineMenuPageModel, OnlineMenuCategoryModel? scrollToCategory = null)
    {
        // Only the page's categories become groups; items placed directly on the page are not
        // included here.
        var onlineMenuGroups = onlineMenuPageModel.Categories
            .Select(category => new OnlineMenuGroupModel(category.Id, category.Title, category.Items)).ToList();

        await GoToMenuGroupAsync(onlineMenuGroups, onlineMenuPageModel.Title, scrollToCategory?.Id);
    }

    private async Task GoToMenuGroupAsync(IEnumerable<OnlineMenuGroupModel> onlineMenuGroups, string pageTitle, int? scrollToCategoryId = null)
    {
        // Does nothing while a sub search is active, so the groups being filtered are not
        // replaced.
        if (!string.IsNullOrEmpty(SubSearchText))
        {
            return;
        }

        _onlineMenuGroups = onlineMenuGroups;
        DetailsPageTitle = pageTitle;

        // Without a target the first group is selected. A target id that matches no group leaves
        // the selection null.
        SelectedOnlineMenuGroup = scrollToCategoryId is null
            ? _onlineMenuGroups.FirstOrDefault()
            : _onlineMenuGroups.FirstOrDefault(group => group.Id == scrollToCategoryId);

        FilteredOnlineMenuGroups.ReplaceWith(_onlineMenuGroups);

        // Already in Details, only the content changes and no state change is requested.
        if (CurrentPageState != OrderPageState.Details)
        {
            await StateChange.Handle(OrderPageState.Details);
        }
    }

    private async Task OnShowRecommendedProductsCommandAsync()
    {
        // Uses the recommendations built in OnOnlineMenusChangedAsync, whose item list is empty
        // there.
        _onlineMenuGroups = RecommendedProducts.ToOnlineMenuGroups();
        FilteredOnlineMenuGroups.ReplaceWith(_onlineMenuGroups);
        DetailsPageTitle = RecommendedProducts.Title;

        await StateChange.Handle(OrderPageState.Details);
    }

    private async Task OnShowMenuItemAsync(SolbeLioOnlineMenuItemModel solbeLioOnlineMenuItemModel)
    {
        // Products open the product popup, and menu flows open the menu flow popup, which returns
        // a result. Any other type throws.
        switch (solbeLioOnlineMenuItemModel.Type)
        {
            case NorratecCartItemType.Product:
                await _popupService.ShowPopupAsync<ProductViewModel, ProductNavigationModel>(new ProductNavigationModel(solbeLioOnlineMenuItemModel));
                break;
            case NorratecCartItemType.MenuFlow:
                await _popupService.ShowPopupAsync<MenuFlowViewModel, MenuFlowNavigationModel, MenuFlowResultModel>(new MenuFlowNavigationModel(solbeLioOnlineMenuItemModel));
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(solbeLioOnlineMenuItemModel.Type), solbeLioOnlineMenuItemModel.Type, $"{solbeLioOnlineMenuItemModel.Type} is not supported.");
        }
    }

    private async Task OnOnlineMenusChangedAsync(IReadOnlyList<OnlineMenuModel> onlineMenus, CancellationToken cancellationToken)
    {
        // Shows Loading for the whole run. Every path below sets it back to false, which also
        // recomputes PageMode.
        IsLoading = true;

        // An order with no menus cannot be shown, so the order is cleared and an error toast
        // appears.
        if (CurrentOrder.IsSet && !onlineMenus.Any())
        {
            CurrentOrder.Clear();
            IsLoading = false;

            await _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText);

            return;
        }

        // Bound collections are replaced on the main thread. The derived virtual brand list is
        // announced together with them.
        await _norratecDispatcher.InvokeOnMainThreadAsync(() =>
        {
            FilteredOnlineMenus.ReplaceWith(onlineMenus);
            OnPropertyChanged(nameof(VirtualBrandOnlineMenuModels));
        });

        // A cancelled run stops before recommendations, item lookup and favourites, but still ends
        // loading.
        if (cancellationToken.IsCancellationRequested)
        {
            IsLoading = false;
            return;
        }

        RecommendedProducts = new RecommendedProductsDesignModel("Popular for breakfast", "Check out our bestsellers for breakfast", Enumerable.Empty<SolbeLioOnlineMenuItemModel>());

        await AfterOnlineMenuChangedAsync(onlineMenus, cancellationToken);

        IsLoading = false;
    }

    /// <summary>
    /// Returns early when nothing is preselected or the menus hold only regular menus; in that case
    /// the preselection stays for a later call. Otherwise the menu must match both the kind
    /// (virtual brand or not) and the id.
    /// </summary>
    private async Task CheckAndGoToPreselectedOnlineMenuAsync(IReadOnlyList<OnlineMenuModel> onlineMenus)
    {
        if (_preselectedOnlineMenuSubject.Value == null || onlineMenus.ContainsRegularOnlineMenuOnly())
        {
            return;
        }

        var preselectedOnlineMenu = onlineMenus
            .Where(onlineMenu => _preselectedOnlineMenuSubject.Value.IsVirtualBrandOnlineMenu ? (onlineMenu is VirtualBrandOnlineMenuModel) : (onlineMenu is not VirtualBrandOnlineMenuModel))
            .FirstOrDefault(onlineMenu => onlineMenu.Id == _preselectedOnlineMenuSubject.Value.OnlineMenuId);

        // Cleared before navigating, match or not, so the same preselection is never applied
        // twice.
        _preselectedOnlineMenuSubject.OnNext(null);

        if (preselectedOnlineMenu == null)
        {
            return;
        }

        await OnVirtualBrandSeeAllCommandAsync(preselectedOnlineMenu);
    }

    private async Task OnOpenOrderConfigAsync()
    {
        // Reopens order configuration prefilled with the current location and order type, or nulls
        // when no order is set.
        await _orderConfigHelper.StartOrderAsync(new OrderConfigModel(CurrentOrder.Location?.LocationNo, CurrentOrder.OrderType?.Id));
    }

    private void OnAddFavouriteToCartCommand(INorratecCartItem? item)
    {
        // The cart receives a copy, so later changes to the cart line do not alter the favourite
        // shown. Null and other item types are ignored.
        switch (item)
        {
            case SolbeLioProduct product:
                CurrentOrder.Cart.Add(product.Copy(false));
                break;
            case SolbeLioMenuFlow menuFlow:
                CurrentOrder.Cart.Add(menuFlow.Copy(false));
                break;
        }
    }

    /// <summary>
    /// Loading takes precedence. Otherwise Menu needs both a set order and at least one menu, and
    /// every other case is LocationNotSet.
    /// </summary>
    private void RefreshPageMode()
    {
        if (IsLoading)
        {
            PageMode = OrderPageMode.Loading;
            return;
        }

        PageMode = CurrentOrder.IsSet && FilteredOnlineMenus.Any() ? OrderPageMode.Menu : OrderPageMode.LocationNotSet;
    }

    /// <summary>
    /// Safe to call more than once: the flag makes later calls return before disposing again.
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
        Dispose(disposing: true);
    }
}
