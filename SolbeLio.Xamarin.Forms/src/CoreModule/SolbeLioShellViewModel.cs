/*
 * Drives the app shell. The constructor stores its services, registers the page routes (the
 * rewards route only when the instance settings enable rewards), subscribes to the cart,
 * location-permission and connectivity streams, and creates the cart popup command. Cart changes
 * keep CartItemsCount in step. The first report of internet access starts four data loads that run
 * without being awaited. All subscriptions live in one composite that Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BusinessLogic.Core.Models;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Extensions.Subjects;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Subjects;
using NORRATEC.Mvvm.Xamarin.Commands;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.StoresModule.Interfaces;
using SolbeLio.Xamarin.Forms.CoreModule.Pages;
using SolbeLio.Xamarin.Forms.HomeModule.Pages;
using SolbeLio.Xamarin.Forms.OrderingModule.Pages;
using SolbeLio.Xamarin.Forms.ProfileModule.Pages;
using SolbeLio.Xamarin.Forms.RewardsModule.Pages;

namespace SolbeLio.Xamarin.Forms.CoreModule
{
    public sealed partial class SolbeLioShellViewModel : ShellViewModelBase, IDisposable
    {
        /// <summary>
        /// Owns every subscription made in SubscribeToObservables, so disposing it ends cart,
        /// location-permission and connectivity handling together.
        /// </summary>
        private readonly CompositeDisposable _disposable;
        private readonly IGeoLocationService _geoLocationService;
        private readonly AsyncHelper _asyncHelper;
        private readonly ISolbeLioMemberService _solbeLioMemberService;
        private readonly ISolbeLioLocationService _solbeLioLocationService;
        private readonly ISolbeLioPromotionService _solbeLioPromotionService;
        private readonly ISolbeLioAuthService _solbeLioAuthService;
        private readonly ISolbeLioLoyaltyAppService _solbeLioLoyaltyAppService;
        private readonly SolbeLioCurrentOrder _currentOrder;
        private readonly ConnectivityChangedSubject _connectivityChangedSubject;
        /// <summary>
        /// Set by the first Dispose call so that later calls do nothing.
        /// </summary>
        private bool _isDisposed;
        /// <summary>
        /// Backing field for CartItemsCount; it is written only from the cart-changed subscription.
        /// </summary>
        private int _cartItemsCount;

        /// <summary>
        /// Read once in the constructor from the instance settings. It decides whether the rewards
        /// route is registered, and later changes to the setting do not affect it.
        /// </summary>
        public bool IsRewardsEnabled { get; }
        public ICommand ShowCartPopupCommand { get; }
        /// <summary>
        /// The private setter goes through SetProperty, so only the cart subscription changes the
        /// count, and bindings to it can be notified.
        /// </summary>
        public int CartItemsCount
        {
            get => _cartItemsCount;
            private set => SetProperty(ref _cartItemsCount, value);
        }

        public SolbeLioShellViewModel(IAppNavigationService navigationService,
                                        IPopupService popupService,
                                        ShellViewModelCreatedSubject shellViewModelCreatedSubject,
                                        IRouteService routeService,
                                        IGeoLocationService geoLocationService,
                                        AsyncHelper asyncHelper,
                                        ISolbeLioMemberService solbeLioMemberService,
                                        ISolbeLioLocationService solbeLioLocationService,
                                        ISolbeLioPromotionService solbeLioPromotionService,
                                        ISolbeLioAuthService solbeLioAuthService,
                                        ISolbeLioLoyaltyAppService solbeLioLoyaltyAppService,
                                        SolbeLioCurrentOrder currentOrder,
                                        ConnectivityChangedSubject connectivityChangedSubject,
                                        ISolbeLioInstanceSettings solbeLioInstanceSettings) : base(navigationService,
                                                                                                       popupService,
                                                                                                       shellViewModelCreatedSubject)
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
            _disposable = new CompositeDisposable();

            IsRewardsEnabled = solbeLioInstanceSettings.IsRewardsEnabled;

            // Four routes are registered unconditionally and RewardsPage only when rewards are
            // enabled, so //RewardsPage has no registered target while rewards are off.
            routeService.RegisterRoute<HomePage>("//HomePage");
            routeService.RegisterRoute<OrderPage>("//OrderPage");
            routeService.RegisterRoute<ProfilePage>("//ProfilePage");
            routeService.RegisterRoute<SplashScreenPage>("//SplashScreenPage");
            if (IsRewardsEnabled)
            {
                routeService.RegisterRoute<RewardsPage>("//RewardsPage");
            }

            // Subscribing uses the fields assigned above, so this call must stay after those
            // assignments.
            SubscribeToObservables();
            ShowCartPopupCommand = new SingleExecutionAsyncCommand(OnShowCartPopupCommandAsync);
        }

        private void SubscribeToObservables()
        {
            // Each cart change event carries the new total, which replaces CartItemsCount outright
            // rather than being added to it.
            _currentOrder.Cart
                         .CartChangedObservable
                         .AsyncSubscribe(args =>
                                         {
                                             CartItemsCount = args.TotalCount;
                                         })
                         .DisposeWith(_disposable);

            // Location permission changes are passed to OnLocationPermissionGrantedChanged.
            _geoLocationService.LocationPermissionGrantedObservable
                               .AsyncSubscribe(OnLocationPermissionGrantedChanged)
                               .DisposeWith(_disposable);

            // FirstAsync takes only the first value equal to Internet and then completes. Data is
            // therefore loaded once, on the first report of internet access; earlier values other
            // than Internet are ignored, and later drops and reconnects do not reload.
            _connectivityChangedSubject.FirstAsync(networkAccess => networkAccess == NorratecNetworkAccess.Internet)
                                       .AsyncSubscribe(_ =>
                                                       {
                                                           InitializeAllData();
                                                       })
                                       .DisposeWith(_disposable);
        }

        private void InitializeAllData()
        {
            // The four task factories are handed over together, so loading locations, virtual
            // brands and promotions does not wait for the logged-user check. This method returns
            // nothing to await.
            _asyncHelper.FireTasksAndForget(new List<Func<Task>>
                                            {
                                                InitializeLoggedUserAsync,
                                                () => _solbeLioLocationService.GetLocationsAsync(_cancellationToken),
                                                () => _solbeLioLoyaltyAppService.GetVirtualBrandsAsync(_cancellationToken),
                                                () => _solbeLioPromotionService.GetPromotionsAsync(_cancellationToken)
                                            });
        }

        /// <summary>
        /// Loads the member record only when a logged-in user exists. With no user, the method ends
        /// without calling the member service.
        /// </summary>
        private async Task InitializeLoggedUserAsync()
        {
            var loggedUser = await _solbeLioAuthService.GetLoggedUserAsync();
            if (loggedUser is not null)
            {
                await _solbeLioMemberService.GetMemberAsync(_cancellationToken);
            }
        }

        /// <summary>
        /// The view model type given to ShowPopupAsync selects which popup is shown, here the order
        /// summary.
        /// </summary>
        private async Task OnShowCartPopupCommandAsync()
        {
            await _popupService.ShowPopupAsync<OrderSummaryViewModel>();
        }

        /// <summary>
        /// Repeated calls are harmless because of the flag, and the composite is disposed only on
        /// the disposing path, which is the one the public Dispose takes.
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

        /// <summary>
        /// Ends every subscription: the cart count stops updating, and an internet event not yet
        /// seen will no longer trigger the data load.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
}
