/*
 * Generic application base that builds the app from the shared service provider: its constructor
 * resolves services, installs the global resource instances, registers page mappings and starts
 * shell navigation. Lifecycle overrides start and stop location-permission observation and, on
 * resume, arm a one-time clearing of push notification tracking. Connectivity changes drive an
 * internet-connection popup when access is lost and a one-time API feature check on first Internet
 * access. App links are parsed as table-ordering links and pushed into a subject. Dispose releases
 * the connectivity subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.CoreModule.Initializers;
using SolbeLio.Xamarin.Forms.CoreModule.Popups;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Subjects;
using Xamarin.Essentials;
using ApiService.Services.Assignments;
using NORRATEC.DependencyInjection;
using NORRATEC.DependencyInjection.Abstractions;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Extensions.Subjects;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Interfaces.Pages;
using NORRATEC.Mvvm.Interfaces.Xamarin;
using Rg.Plugins.Popup.Contracts;
using StrongInject;
using XFShimmerLayout.Controls;
using NORRATEC.Extensions.Interfaces;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.CoreModule.Models;
using BusinessLogic.Interfaces;

namespace SolbeLio.Xamarin.Forms.CoreModule
{
    /// <summary>
    /// Each resource type parameter supplies the concrete class that InitializeAppResources creates
    /// with new() and installs globally; TContainer only flows to the base class.
    /// </summary>
    public abstract class AppBase<TContainer, TTextResources, TPngPaths, TSvgPaths, TAnimationPaths, TSvgLottiePaths, TExternalUrlResources, TStyles, TBrandColors, TAudioPaths>
        : NorratecApplicationBase<TContainer>
        where TContainer : class, IContainer<INorratecDispatcher>, IContainer<ILogger>, IContainer<AsyncHelper>, new()
        where TTextResources : TextResources, new()
        where TPngPaths : PngPaths, new()
        where TSvgPaths : SvgPaths, new()
        where TAnimationPaths : AnimationPaths, new()
        where TSvgLottiePaths : ImageLottiePaths, new()
        where TExternalUrlResources : ExternalUrlResourcesBase, new()
        where TStyles : CoreModule.Toolbox.Styles, new()
        where TBrandColors : CoreModule.Toolbox.Colors, new()
        where TAudioPaths : AudioPaths, new()
    {
        /// <summary>
        /// Holds the feature-check subscription from CheckFeatures so Dispose can release it.
        /// </summary>
        readonly CompositeDisposable _disposable;

        readonly IPopupNavigation _popupNavigation;
        readonly IGeoLocationService _geoLocationService;
        readonly SolbeLioMemberSubject _memberSubject;
        readonly TableOrderingSubject _tableOrderingSubject;
        readonly IGenericPopupService _genericPopupService;
        readonly ApiInfoAssignment _apiInfoAssignment;
        readonly ITableOrderingLinkParser _tableOrderingLinkParser;

        bool _isDisposed;
        /// <summary>
        /// Replaced on every resume; SubscribeToPushNotificationTrackingClear disposes the old one
        /// first, so at most one pending clear exists.
        /// </summary>
        IDisposable? _pushNotificationTrackingClearSubscription;

        /// <summary>
        /// The empty default makes CheckFeatures return without subscribing. It is read during base
        /// construction, so an override runs before the derived constructor body and cannot rely on
        /// state set there.
        /// </summary>
        protected virtual IEnumerable<Feature> RequestedFeatures { get; } = Enumerable.Empty<Feature>();

        /// <summary>
        /// Order matters: resources are installed and page mappings registered before
        /// InitializeShellNavigation creates the shell, and CheckFeatures runs last.
        /// </summary>
        protected AppBase(bool forceLogging = false) : base(NorratecServiceProvider.Instance, forceLogging)
        {
            _disposable = new CompositeDisposable();
            _popupNavigation = ServiceProvider.ResolveService<IPopupNavigation>().Guard(nameof(_popupNavigation));
            _geoLocationService = ServiceProvider.ResolveService<IGeoLocationService>().Guard(nameof(_geoLocationService));
            _memberSubject = ServiceProvider.ResolveService<SolbeLioMemberSubject>().Guard(nameof(_memberSubject));
            _tableOrderingSubject = ServiceProvider.ResolveService<TableOrderingSubject>().Guard(nameof(_tableOrderingSubject));
            _genericPopupService = ServiceProvider.ResolveService<IGenericPopupService>().Guard(nameof(_genericPopupService));
            _apiInfoAssignment = ServiceProvider.ResolveService<ApiInfoAssignment>().Guard(nameof(_apiInfoAssignment));
            _tableOrderingLinkParser = ServiceProvider.ResolveService<ITableOrderingLinkParser>().Guard(nameof(_tableOrderingLinkParser));

            PageMappingsInitializer.RegisterPageMappings(ServiceProvider.ResolveService<IPageResolver>().Guard("pageResolver"));

            InitializeAppResources();
            // The shimmer control is initialised with the main display density.
            ShimmerLayout.Init(DeviceDisplay.MainDisplayInfo.Density);

            InitializeShellNavigation<SolbeLioShell, SolbeLioShellViewModel>();
            CheckFeatures();
        }

        protected override void OnAppLinkRequestReceived(Uri uri)
        {
            // The full absolute URI string is parsed; a failed parse is silently ignored and
            // nothing is published.
            var parseResult = _tableOrderingLinkParser.Parse(uri.AbsoluteUri);

            if (parseResult.IsSuccess)
            {
                _tableOrderingSubject.OnNext(parseResult.Data);
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Observation runs only while the app is in the foreground; OnSleep stops it and
            // OnResume restarts it.
            _geoLocationService.StartObserveLocationPermissions();
        }

        protected override void OnSleep()
        {
            base.OnSleep();

            _geoLocationService.StopObserveLocationPermissions();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Armed only on resume, not on start, so tracking is cleared after the app returns to
            // the foreground.
            SubscribeToPushNotificationTrackingClear();
            _geoLocationService.StartObserveLocationPermissions();
        }

        protected async override Task OnConnectivityChangedAsync(NorratecNetworkAccess networkAccess)
        {
            // Any state other than None, including partial access, returns without touching
            // popups.
            if (networkAccess != NorratecNetworkAccess.None)
            {
                return;
            }

            // Searches the popup stack for an internet-connection popup that is already showing,
            // so repeated offline events do not stack duplicates.
            var connectionAlert = _popupNavigation.PopupStack
                .FirstOrDefault(popup => popup is GenericPopup genericPopup && genericPopup.ViewModel.PopupType == GenericPopupType.InternetConnection);

            if (connectionAlert == null)
            {
                await _genericPopupService.ShowGenericPopupAsync(GenericPopupType.InternetConnection);
            }
        }

        protected override void ComponentInitialization()
        {
        }

        /// <summary>
        /// Static, so it replaces the process-wide Current instances; Styles is set through
        /// Initialize instead of a Current setter.
        /// </summary>
        protected static void InitializeAppResources()
        {
            TextResources.Current = new TTextResources();
            PngPaths.Current = new TPngPaths();
            SvgPaths.Current = new TSvgPaths();
            AnimationPaths.Current = new TAnimationPaths();
            ExternalUrlResourcesBase.Current = new TExternalUrlResources();
            ImageLottiePaths.Current = new TSvgLottiePaths();
            CoreModule.Toolbox.Colors.Current = new TBrandColors();
            CoreModule.Toolbox.Styles.Initialize(new TStyles());
            AudioPaths.Current = new TAudioPaths();
        }

        void SubscribeToPushNotificationTrackingClear()
        {
            _pushNotificationTrackingClearSubscription?.Dispose();
            // FirstAsync takes the next connectivity value that is not None and completes, so the
            // clear runs at most once per resume.
            _pushNotificationTrackingClearSubscription = _connectivityChangedSubject
                .FirstAsync(networkAccess => networkAccess != NorratecNetworkAccess.None)
                .SubscribeTask((networkAccess, ct) => ClearPushNotificationTrackingAsync());
        }

        async Task ClearPushNotificationTrackingAsync()
        {
            // Skipped when no member is set; CancellationToken.None means the call is not
            // cancelled through the subscription token.
            if (_memberSubject.Value != null)
            {
                await _pushNotificationsHandler.ClearPushNotificationTrackingAsync(_memberSubject.Value.Id, CancellationToken.None);
            }
        }

        void CheckFeatures()
        {
            if (RequestedFeatures.IsNullOrEmpty())
            {
                return;
            }

            // Unlike the push-tracking clear, this waits for full Internet access, runs once, and
            // passes the subscription's token to the check.
            _connectivityChangedSubject
                .FirstAsync(networkAccess => networkAccess == NorratecNetworkAccess.Internet)
                .SubscribeTask((_, ct) => _apiInfoAssignment.CheckApiInfoAsync(RequestedFeatures, true, ct))
                .DisposeWith(_disposable);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls release the subscriptions once, while
            // base.Dispose is still called each time.
            if (!_isDisposed)
            {
                if (disposing)
                {
                    _pushNotificationTrackingClearSubscription?.Dispose();
                    _disposable.Dispose();
                }

                _isDisposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
