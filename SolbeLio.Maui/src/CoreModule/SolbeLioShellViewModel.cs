/*
 * Backs the app Shell. It registers absolute routes for the tab pages, with Rewards only when the
 * instance settings enable it. It keeps CartItemsCount in step with cart changes so the Bag badge
 * follows them. The first time connectivity reports Internet access, it starts loading the user
 * and the shared data, and it refetches stores whenever location permission is granted. All
 * subscriptions are owned by one CompositeDisposable and end when the view model is disposed.
 */
using System.Windows.Input;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using BusinessLogic.Interfaces.FutureOrdering;
using NORRATEC.Interfaces.Models;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Maui.Commands;
using NORRATEC.Mvvm.Subjects;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Enums;
using MITAREL.Common.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;
using SolbeLio.CoreModule.Assignments;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.Maui.HomeModule.Pages;
using SolbeLio.Maui.OrderingModule.Pages;
using SolbeLio.Maui.ProfileModule.Pages;
using SolbeLio.Maui.RewardsModule.Pages;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.StoresModule.Interfaces;
using NORRATEC.Interfaces;

namespace SolbeLio.Maui.CoreModule;

public sealed partial class SolbeLioShellViewModel : ShellViewModelBase, IDisposable
{
    /// <summary>
    /// Owns every subscription made in SubscribeToObservables, and the only thing Dispose releases.
    /// </summary>
    private readonly CompositeDisposable _disposable;

    private readonly NORRATEC.Interfaces.IGeoLocationService _geoLocationService;
    private readonly IAsyncHelper _asyncHelper;
    private readonly ISolbeLioMemberService _solbeLioMemberService;
    private readonly ISolbeLioLocationService _solbeLioLocationService;
    private readonly ISolbeLioPromotionService _solbeLioPromotionService;
    private readonly ISolbeLioAuthService _solbeLioAuthService;
    private readonly ISolbeLioLoyaltyAppService _solbeLioLoyaltyAppService;
    private readonly SolbeLioCurrentOrder _currentOrder;
    private readonly IConnectivityChangedSubject _connectivityChangedSubject;
    private readonly SolbeLioOrderTypesAssignment _orderTypesAssignment;

    private bool _isDisposed;
    /// <summary>
    /// Backing field for CartItemsCount. It is written from cart-change notifications.
    /// </summary>
    private int _cartItemsCount;

    /// <summary>
    /// Read once from the instance settings. The shell reads the same value to decide on the
    /// Rewards tab, so routes and tabs agree.
    /// </summary>
    public bool IsRewardsEnabled { get; }

    public ICommand ShowCartPopupCommand { get; }
    public int CartItemsCount
    {
        get => _cartItemsCount;
        // SetProperty raises change notification, which is what updates the Bag badge bound to
        // this property.
        private set => SetProperty(ref _cartItemsCount, value);
    }

    public SolbeLioShellViewModel(IAppNavigationService navigationService, IPopupService popupService,
        ShellViewModelCreatedSubject shellViewModelCreatedSubject, IRouteService routeService,
        NORRATEC.Interfaces.IGeoLocationService geoLocationService, IAsyncHelper asyncHelper, ISolbeLioMemberService solbeLioMemberService,
        ISolbeLioLocationService solbeLioLocationService, ISolbeLioPromotionService solbeLioPromotionService,
        ISolbeLioAuthService solbeLioAuthService, ISolbeLioLoyaltyAppService solbeLioLoyaltyAppService,
        SolbeLioCurrentOrder currentOrder, IConnectivityChangedSubject connectivityChangedSubject,
        ISolbeLioInstanceSettings solbeLioInstanceSettings, SolbeLioOrderTypesAssignment orderTypesAssignment)
        : base(navigationService, popupService, shellViewModelCreatedSubject)
    {
        _geoLocationService = geoLocationService;
        _asyncHelper = asyncHelper;
        _solbeLioMemberService = solbeLioMemberService;
        _solbeLioLocationService = solbeLioLocationService;
        _solbeLioPromotionService = solbeLioPromotionService;
        _solbeLioAuthService = solbeLioAuthService;
        _solbeLioLoyaltyAppService = solbeLioLoyaltyAppService;
        _currentOrder = currentOrder;
        _connectivityChangedSubject = connectivityChangedSubject;
        _orderTypesAssignment = orderTypesAssignment;

        _disposable = new CompositeDisposable();

        IsRewardsEnabled = solbeLioInstanceSettings.IsRewardsEnabled;

        // The leading "//" makes these absolute Shell routes, matching the tab route names used by
        // the shell.
        routeService.RegisterRoute<HomePage>($"//{nameof(HomePage)}");
        
        routeService.RegisterRoute<OrderPage>($"//{nameof(OrderPage)}");
        
        routeService.RegisterRoute<ProfilePage>($"//{nameof(ProfilePage)}");

        if (IsRewardsEnabled)
        {
            routeService.RegisterRoute<RewardsPage>($"//{nameof(RewardsPage)}");
        }

        // Subscriptions are made in the constructor, so cart counts and connectivity are tracked
        // from creation onward.
        SubscribeToObservables();

        ShowCartPopupCommand = new SingleExecutionAsyncCommand(OnShowCartPopupCommandAsync);
    }

    private void SubscribeToObservables()
    {
        // Stores TotalCount from each cart change; for example, a cart with two of one item and
        // one of another would show 3 if TotalCount sums quantities.
        _currentOrder.Cart.CartChangedObservable.AsyncSubscribe(args => CartItemsCount = args.TotalCount).DisposeWith(_disposable);
        _geoLocationService.LocationPermissionGrantedObservable.AsyncSubscribe(OnLocationPermissionGrantedChanged).DisposeWith(_disposable);

        // FirstAsync with this predicate takes only the first Internet notification and then
        // completes. The full load therefore runs at most once per view model, and later
        // reconnects do not repeat it. If Internet is never reported, nothing is loaded.
        _connectivityChangedSubject.FirstAsync(networkAccess => networkAccess == MitarelNetworkAccess.Internet)
            .AsyncSubscribe(_ => InitializeAllData())
            .DisposeWith(_disposable);
    }

    /// <summary>
    /// Starts all loads in parallel without awaiting; one failing does not stop the others, and
    /// forceRefresh asks each to fetch again.
    /// </summary>
    private void InitializeAllData()
    {
         // InitializeLoggedUserAsync is passed as a method group, while the other loads are
         // lambdas that carry the cancellation token and forced refresh.
         _asyncHelper.FireTasksAndForget(new List<Func<Task>>
        {
            InitializeLoggedUserAsync,
            () => _solbeLioLocationService.GetLocationsAsync(_cancellationToken, forceRefresh: true),
            () => _solbeLioLoyaltyAppService.GetVirtualBrandsAsync(_cancellationToken, forceRefresh: true),
            () => _solbeLioPromotionService.GetPromotionsAsync(_cancellationToken, forceRefresh: true),
            () => _orderTypesAssignment.GetOrderTypesAsync(_cancellationToken, forceRefresh: true)
        });
    }

    /// <summary>
    /// A newly granted location permission brings the user's position: the stores are fetched
    /// again, so their distances and the nearest store follow it.
    /// </summary>
    private Task OnLocationPermissionGrantedChanged(GeolocationInfo _) =>
        _solbeLioLocationService.GetLocationsAsync(_cancellationToken, forceRefresh: true);

    /// <summary>
    /// A null user means no one is logged in, so the member fetch is skipped. Only a logged-in user
    /// triggers a forced member refresh.
    /// </summary>
    private async Task InitializeLoggedUserAsync()
    {
        var user = await _solbeLioAuthService.GetLoggedUserAsync();

        if (user is not null)
        {
            await _solbeLioMemberService.GetMemberAsync(_cancellationToken, forceRefresh: true);
        }
    }

    private async Task OnShowCartPopupCommandAsync()
    {
        await _popupService.ShowPopupAsync<OrderSummaryViewModel>();
    }

    /// <summary>
    /// Guarded by _isDisposed, so a second Dispose call does nothing. Only the public Dispose calls
    /// it, always with true.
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
