/*
 * Backs the profile screen: it exposes the signed-in member, the latest order, the offer count and
 * loyalty and tile flags as bindable properties, and it exposes commands that open popups,
 * navigate to ordering, open links and share a log file. The constructor stores the services,
 * reads instance settings, builds the commands and then subscribes to the member, latest-order and
 * loyalty-program streams. Those subscriptions are the only place Member, LatestOrder and
 * HasLoyaltyPrograms are set. Each subscription is added to the shared _disposable, so Dispose
 * ends all of them together.
 */
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Subjects;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.ProfileModule.Utils;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using NORRATEC.Core.Extensions;

#nullable enable

namespace SolbeLio.ProfileModule.ViewModels
{
    public sealed class ProfileViewModel : ShellViewModelBase, IDisposable
    {
        // needed to bind to member in xaml
        public bool IsMemberLogged => Member?.IsMemberLogged ?? false;

        #region Members

        private readonly ISolbeLioMemberService _solbeLioMemberService;
        private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
        private readonly ISolbeLioOrderingService _orderingService;
        private readonly SolbeLioLoyaltyProgramsSubject _solbeLioLoyaltyProgramsSubject;
        private readonly IExternalBrowserService _externalBrowserService;
        private readonly ISerilogConfigurator _serilogConfigurator;
        private readonly IShareService _shareService;
        private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;
        private SolbeLioMember? _member;
        private PastOrderModel? _latestOrder;
        private int _offerCount;
        private bool _isDisposed;
        private bool _isRefreshing;
        private bool _hasLoyaltyPrograms;
        private bool _showPointsTile;
        #endregion

        #region CommunityToolkit

        public SolbeLioMember? Member
        {
            get => _member;
            // The callback raises a change for IsMemberLogged as well, because that property has
            // no setter of its own to raise it.
            private set => SetProperty(ref _member, value, () => OnPropertyChanged(nameof(IsMemberLogged)));
        }

        public PastOrderModel? LatestOrder
        {
            get => _latestOrder;
            private set => SetProperty(ref _latestOrder, value);
        }

        public int OfferCount
        {
            get => _offerCount;
            private set => SetProperty(ref _offerCount, value);
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        public bool HasLoyaltyPrograms
        {
            get => _hasLoyaltyPrograms;
            private set => SetProperty(ref _hasLoyaltyPrograms, value);
        }

        public bool ShowPointsTile
        {
            get => _showPointsTile;
            private set => SetProperty(ref _showPointsTile, value);
        }

        #endregion

        #region Methods and Events

        private async Task OnStartOrderAsync()
        {
            await _navigationService.NavigateToAsync<OrderViewModel>();
        }

        /// <summary>
        /// The values returned by the two calls are not used here; Member and LatestOrder change
        /// only through the subscriptions. IsRefreshing is reset only after both calls finish.
        /// </summary>
        private async Task OnRefreshCommandAsync()
        {
            // Task.WhenAll runs the member and latest-order reloads at the same time instead of
            // one after the other, and completes when the slower one does.
            await Task.WhenAll(new List<Task> {
                _solbeLioMemberService.GetMemberAsync(_cancellationToken, forceRefresh: true),
                _orderingService.GetLatestOrderAsync(_cancellationToken, forceRefresh: true),
            });
            IsRefreshing = false;
        }

        public ProfileViewModel(
            IAppNavigationService navigationService,
            IPopupService popupService,
            ShellViewModelCreatedSubject viewModelCreatedSubject,
            ISolbeLioMemberService solbeLioMemberService,
            SolbeLioMemberSubject solbeLioMemberSubject,
            ISolbeLioInstanceSettings solbeLioInstanceSettings,
            ISolbeLioOrderingService orderingService,
            SolbeLioLoyaltyProgramsSubject solbeLioLoyaltyProgramsSubject,
            IExternalBrowserService externalBrowserService,
            ISerilogConfigurator serilogConfigurator,
            IShareService shareService)
            : base(navigationService, popupService, viewModelCreatedSubject)
        {
            _solbeLioMemberService = solbeLioMemberService;
            _solbeLioMemberSubject = solbeLioMemberSubject;
            _orderingService = orderingService;
            _solbeLioLoyaltyProgramsSubject = solbeLioLoyaltyProgramsSubject;
            _externalBrowserService = externalBrowserService;
            _serilogConfigurator = serilogConfigurator;
            _shareService = shareService;
            _solbeLioInstanceSettings = solbeLioInstanceSettings;
            // IsLoggingEnabled and _disposable are inherited members set here.
            IsLoggingEnabled = serilogConfigurator.IsLoggingEnabled;
            // _disposable must exist before SubscribeToObservables runs, because each subscription
            // is added to it.
            _disposable = new CompositeDisposable();

            // This reads _solbeLioInstanceSettings, so it has to stay after the field assignments
            // above.
            GenerateMockedData();

            LogInCommand = new AsyncRelayCommand(OnLogInCommandAsync);
            OpenPastOrderPopupCommand = new AsyncRelayCommand(OnOpenPastOrderPopupCommandAsync);
            OpenCardCommand = new AsyncRelayCommand(OpenMemberCardAsync);
            OpenAccountSettingsCommand = new AsyncRelayCommand(OpenAccountSettingsAsync);
            OpenOffersCommand = new AsyncRelayCommand(OnOffersClickedCommandAsync);
            // AllowConcurrentExecutions lets a new refresh start while an earlier one is still
            // awaiting its two reloads.
            RefreshCommand = new AsyncRelayCommand(OnRefreshCommandAsync, AsyncRelayCommandOptions.AllowConcurrentExecutions);
            StartOrderCommand = new AsyncRelayCommand(OnStartOrderAsync);
            OpenExternalLinkCommand = new AsyncRelayCommand<string>(OnOpenExternalLinkCommandAsync);
            OpenContactUsCommand = new AsyncRelayCommand(OnOnOpenContactUsCommandAsync);
            ShareLogFileCommand = new AsyncRelayCommand(OnShareLogFileCommandAsync);

            // These flags are read once at construction, so later changes to the instance settings
            // are not reflected on this view model.
            ShowPointsTile = _solbeLioInstanceSettings.ShowPointsAccountBalance;
            IsWalletEnabled = _solbeLioInstanceSettings.IsWalletEnabled;
            IsContactUsEnabled = _solbeLioInstanceSettings.IsContactUsEnabled;

            SubscribeToObservables();
        }
        /// <summary>
        /// OfferCount becomes 2 only when offers are enabled; otherwise it keeps its default of 0.
        /// </summary>
        private void GenerateMockedData()
        {
            if (_solbeLioInstanceSettings.AreOffersEnabled)
            {
                OfferCount = 2;
            }
        }
        private void SubscribeToObservables()
        {
            // Every value the member subject emits, including null, replaces Member.
            _solbeLioMemberSubject
                .Subscribe(member => Member = member)
                .DisposeWith(_disposable);

            // Unlike the two subjects, this stream comes from the ordering service and is created
            // with the view model's cancellation token.
            _orderingService.GetLatestOrder(_cancellationToken)
                .Subscribe(latestOrder => LatestOrder = latestOrder)
                .DisposeWith(_disposable);

            _solbeLioLoyaltyProgramsSubject
                .Subscribe(loyaltyPrograms => HasLoyaltyPrograms = !loyaltyPrograms.IsNullOrEmpty())
                .DisposeWith(_disposable);
        }

        private async Task OnOpenPastOrderPopupCommandAsync()
        {
            var result = await _popupService.ShowPopupAsync<PastOrdersViewModel, PastOrdersResultModel>();

            // StartOrder and Reorder both open the order screen the same way, and no past-order
            // data is passed along. Any other result type closes the popup with no further action.
            switch (result.Type)
            {
                case PastOrdersResultType.StartOrder:
                case PastOrdersResultType.Reorder:
                    await _navigationService.NavigateToAsync<OrderViewModel>();
                    break;
            }
        }

        private async Task OnLogInCommandAsync()
        {
            // The popup is told which tab to open first, here the log-in tab rather than sign-up.
            await _popupService.ShowPopupAsync<LogInSignUpViewModel, LogInSignUpNavigationModel>(new LogInSignUpNavigationModel(LogInSignUpTab.LogIn));
        }

        private async Task OpenMemberCardAsync()
        {
            await _popupService.ShowPopupAsync<MemberCardViewModel>();
        }

        private async Task OpenAccountSettingsAsync()
        {
            await _popupService.ShowPopupAsync<AccountSettingsViewModel>();
        }

        private async Task OnOffersClickedCommandAsync()
        {
            var result = await _popupService.ShowPopupAsync<AllPromotionsViewModel, PromotionResultModel>();
            // The order screen opens only when the promotions popup asks for it; otherwise the
            // command ends after the popup closes.
            if (result.ShouldStartOrder)
            {
                await _navigationService.NavigateToAsync<OrderViewModel>();
            }
        }

        private async Task OnOpenExternalLinkCommandAsync(string? url)
        {
            // The url comes from the command parameter and is passed on unchanged, even if it is
            // null.
            await _externalBrowserService.OpenAsync(url);
        }

        private async Task OnOnOpenContactUsCommandAsync()
        {
            await _popupService.ShowPopupAsync<ContactUsViewModel>();
        }

        private async Task OnShareLogFileCommandAsync()
        {
            try
            {
                // The logs are ordered newest first by last write time, so only the most recently
                // written file is shared. First throws when there are no log files.
                var file = _serilogConfigurator.GetLogs().OrderByDescending(file => file.LastWriteTimeUtc).First();
                await _shareService.ShareFileAsync("Log", file);
            }
            catch
            {
                return;
            }
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// The _isDisposed guard makes repeated calls harmless. When disposing is true, the
        /// subscriptions are disposed before the flag is set.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            if (disposing)
                _disposable.Dispose();

            _isDisposed = true;
        }

        public void Dispose()
        {
            // Disposing here ends all three subscriptions, so the properties stop updating after
            // this call.
            Dispose(true);
        }

        #endregion
    }
}
