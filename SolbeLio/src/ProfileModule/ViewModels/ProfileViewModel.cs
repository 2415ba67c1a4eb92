/*
 * Drives the profile screen by copying the member, latest order and loyalty-program presence from
 * observables into bindable properties. It reads feature flags once in the constructor. Most
 * commands open a popup. Some popups return a result that decides whether to navigate to
 * OrderViewModel, and the stores popup also has to start an order configuration successfully
 * first. Refresh forces reloads of the member and the latest order. The new values reach the
 * screen through the subscriptions, which disposal ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Subjects;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Enums;
using ApiService.Services.Subjects;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.StoresModule.NavigationModels;
using SolbeLio.StoresModule.ViewModels;
using MITAREL.Logging.Abstractions.Interfaces;
using MITAREL.Agnostics.Abstractions.Extensions;
using NORRATEC.Logging.Abstractions;

namespace SolbeLio.ProfileModule.ViewModels;

/// <summary>
/// Shell-level view model that owns its subscriptions through a CompositeDisposable and must be
/// disposed to end them.
/// </summary>
public sealed class ProfileViewModel : ShellViewModelBase, IDisposable
{
    #region Fields
    private readonly CompositeDisposable _disposable;
    private readonly ISolbeLioMemberService _solbeLioMemberService;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly ISolbeLioOrderingService _orderingService;
    private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;
    private readonly SolbeLioLoyaltyProgramsSubject _solbeLioLoyaltyProgramsSubject;
    private readonly IExternalBrowserService _externalBrowserService;
    private readonly ISerilogConfigurator _serilogConfigurator;
    private readonly IShareService _shareService;
    private readonly IOrderConfigHelper _orderConfigHelper;
    private bool _isDisposed;
    private SolbeLioMember? _member;
    private PastOrderModel? _latestOrder;
    private int _offerCount;
    private bool _isRefreshing;
    /// <summary>
    /// True when the loyalty-programs subject last emitted a non-empty collection.
    /// </summary>
    private bool _hasLoyaltyPrograms;
    private bool _showPointsTile;
    #endregion

    #region Properties

    /// <summary>
    /// These read-only flags are captured once from settings, the logger configuration and API
    /// info. They never change while the view model lives.
    /// </summary>
    public bool IsLoggingEnabled { get; }
    public bool IsWalletEnabled { get; }
    public bool IsJalriLorEnabled { get; }
    public bool IsContactUsEnabled { get; }
    public MemberBarcodeFormat BarcodeFormat { get; }

    public bool IsPayByCardSupported { get; }

    /// <summary>
    /// Derived from Member on each read, so it has no backing field of its own.
    /// </summary>
    public bool IsMemberLogged => Member.IsMemberLogged();

    public SolbeLioMember Member
    {
        get => _member!;
        // The callback raises a change for IsMemberLogged, so bindings on the derived flag update
        // when Member is replaced.
        private set => SetProperty(ref _member, value, () => OnPropertyChanged(nameof(IsMemberLogged)));
    }

    public PastOrderModel? LatestOrder
    {
        get => _latestOrder;
        private set => SetProperty(ref _latestOrder, value);
    }

    /// <summary>
    /// Set only by GenerateMockedData; it stays 0 when offers are disabled.
    /// </summary>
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

    #region Commands
    public ICommand LogInCommand { get; }
    public ICommand OpenPastOrderPopupCommand { get; }
    public ICommand OpenCardCommand { get; }
    public ICommand OpenAccountSettingsCommand { get; }
    public ICommand OpenOffersCommand { get; }
    public ICommand RefreshCommand { get; }
    public ICommand StartOrderCommand { get; }
    public ICommand OpenExternalLinkCommand { get; }

    public ICommand OpenContactUsCommand { get; }

    public ICommand ShareLogFileCommand { get; }

    public ICommand AddGiftCardCommand { get; }

    public ICommand ShowStoresCommand { get; }

    public ICommand TopUpCommand { get; }
    #endregion

    #region Constructors

    public ProfileViewModel(
        IAppNavigationService navigationService, IPopupService popupService, ShellViewModelCreatedSubject viewModelCreatedSubject, ISolbeLioMemberService solbeLioMemberService, 
        SolbeLioMemberSubject solbeLioMemberSubject, ISolbeLioInstanceSettings solbeLioInstanceSettings, ISolbeLioOrderingService orderingService, IExternalBrowserService externalBrowserService,
        ISerilogConfigurator serilogConfigurator, IShareService shareService, ApiInfoSubject apiInfoSubject, IPaymentBusinessLogic paymentBusinessLogic, IOrderConfigHelper orderConfigHelper,
        SolbeLioLoyaltyProgramsSubject solbeLioLoyaltyProgramsSubject) 
                            : base(navigationService, popupService, viewModelCreatedSubject)
    {
        _solbeLioMemberService = solbeLioMemberService;
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _orderingService = orderingService;
        _externalBrowserService = externalBrowserService;
        _serilogConfigurator = serilogConfigurator;
        _shareService = shareService;
        _orderConfigHelper = orderConfigHelper;
        _solbeLioLoyaltyProgramsSubject = solbeLioLoyaltyProgramsSubject;

        _solbeLioInstanceSettings = solbeLioInstanceSettings;

        IsLoggingEnabled = serilogConfigurator.IsLoggingEnabled;
        // Card payment is shown only when the Card flag is present in the supported payment
        // types.
        IsPayByCardSupported = paymentBusinessLogic.SupportedPaymentTypes.HasFlag(NorratecPaymentTypes.Card);

        // Must exist before SubscribeToObservables runs at the end of the constructor, because
        // every subscription is added to it.
        _disposable = new CompositeDisposable();

        // OfferCount is a fixed value of 2 whenever offers are enabled and is never reloaded. The
        // method must run after _solbeLioInstanceSettings has been assigned.
        GenerateMockedData();

        LogInCommand = new AsyncRelayCommand(OnLogInCommandAsync);
        OpenPastOrderPopupCommand = new AsyncRelayCommand(OnOpenPastOrderPopupCommandAsync);
        OpenCardCommand = new AsyncRelayCommand(OpenMemberCardAsync);
        OpenAccountSettingsCommand = new AsyncRelayCommand(OpenAccountSettingsAsync);
        OpenOffersCommand = new AsyncRelayCommand(OnOffersClickedCommandAsync);
        // Concurrent executions are allowed, so repeated pulls each start their own pair of forced
        // reloads.
        RefreshCommand = new AsyncRelayCommand(OnRefreshCommandAsync, AsyncRelayCommandOptions.AllowConcurrentExecutions);
        StartOrderCommand = new AsyncRelayCommand(OnStartOrderAsync);
        OpenExternalLinkCommand = new AsyncRelayCommand<string>(OnOpenExternalLinkCommandAsync);
        OpenContactUsCommand = new AsyncRelayCommand(OnOnOpenContactUsCommandAsync);
        ShareLogFileCommand = new AsyncRelayCommand(OnShareLogFileCommandAsync);
        AddGiftCardCommand = new AsyncRelayCommand(OnAddGiftCardCommandAsync);
        TopUpCommand = new AsyncRelayCommand(OnTopUpCommandAsync);
        ShowStoresCommand = new AsyncRelayCommand(OnShowStoresCommandAsync);

        IsWalletEnabled = _solbeLioInstanceSettings.IsWalletEnabled;
        IsContactUsEnabled = _solbeLioInstanceSettings.IsContactUsEnabled;
        BarcodeFormat = _solbeLioInstanceSettings.MemberBarcodeFormat;
        ShowPointsTile = _solbeLioInstanceSettings.ShowPointsAccountBalance;

        // Reads the API info subject's current value once; later emissions do not update this
        // flag.
        IsJalriLorEnabled = apiInfoSubject.Value.HasFeature(Feature.JalriLor);

        // Runs last, after commands and flags are set, so the first values delivered find a fully
        // built view model.
        SubscribeToObservables();
    }
    private async Task OnStartOrderAsync()
    {
        await _navigationService.NavigateToAsync<OrderViewModel>();
    }

    private async Task OnRefreshCommandAsync()
    {
        // Both requests are started before anything is awaited, so they run in parallel. WhenAll
        // waits for both of them.
        IEnumerable<Task> tasks = [
            _solbeLioMemberService.GetMemberAsync(_cancellationToken, forceRefresh: true),
            _orderingService.GetLatestOrderAsync(_cancellationToken, forceRefresh: true)
        ];
        // The returned values are not read here. Member and LatestOrder change only through the
        // subscriptions, because their setters are private and set nowhere else.
        await Task.WhenAll(tasks);

        IsRefreshing = false;
    }

    private async Task OnShowStoresCommandAsync()
    {
        StoresPopupResultModel returnValue = await _popupService.ShowPopupAsync<StoresViewModel, StoresPopupResultModel>();

        // The location check runs first, so StartOrderAsync is called only with a chosen location.
        // Navigation happens only when that call returns true.
        if (returnValue.SelectedLocation is not null &&
            await _orderConfigHelper.StartOrderAsync(new OrderConfigModel(preselectedLocationNo: returnValue.SelectedLocation.LocationNo)))
        {
            await _navigationService.NavigateToAsync<OrderViewModel>();
        }
    }

    private void GenerateMockedData()
    {
        // Offers are counted only when the instance enables them. No service call backs this
        // value.
        if (_solbeLioInstanceSettings.AreOffersEnabled)
        {
            OfferCount = 2;
        }
    }

    private void SubscribeToObservables()
    {
        _solbeLioMemberSubject
            .Subscribe(member => Member = member)
            .DisposeWith(_disposable);

        // LatestOrder follows this observable rather than a subject. A forced refresh of the
        // latest order is expected to surface here.
        _orderingService.GetLatestOrder(_cancellationToken)
            .Subscribe(latestOrder => LatestOrder = latestOrder)
            .DisposeWith(_disposable);

        _solbeLioLoyaltyProgramsSubject
            .Subscribe(loyaltyPrograms => HasLoyaltyPrograms = !loyaltyPrograms.IsNullOrEmpty())
            .DisposeWith(_disposable);
    }

    private async Task OnOpenPastOrderPopupCommandAsync()
    {
        PastOrdersResultModel? returnValue = await _popupService.ShowPopupAsync<PastOrdersViewModel, PastOrdersResultModel>();

        // A dismissed popup gives null and does not navigate. A Reorder result does not navigate
        // either, because the past-orders popup starts the reorder itself.
        if (returnValue?.Type == PastOrdersResultType.StartOrder)
        {
            await _navigationService.NavigateToAsync<OrderViewModel>();
        }
    }

    private async Task OnLogInCommandAsync()
    {
        // Opens the combined log-in and sign-up popup on its log-in tab.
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
        PromotionResultModel? returnValue = await _popupService.ShowPopupAsync<AllPromotionsViewModel, PromotionResultModel>();

        // Comparing with true treats a null result (a dismissed popup) as no request to start an
        // order.
        if (returnValue?.ShouldStartOrder == true)
        {
            await _navigationService.NavigateToAsync<OrderViewModel>();
        }
    }

    private async Task OnOpenExternalLinkCommandAsync(string? url)
    {
        // The URL comes straight from the command parameter and may be null.
        await _externalBrowserService.OpenAsync(url);
    }

    private async Task OnOnOpenContactUsCommandAsync()
    {
        await _popupService.ShowPopupAsync<ContactUsViewModel>();
    }

    private async Task OnTopUpCommandAsync()
    {
        await _popupService.ShowPopupAsync<TopUpWithCreditCardViewModel>();
    }

    private async Task OnShareLogFileCommandAsync()
    {
        try
        {
            // Picks the log file written most recently. If there are no logs, First throws and the
            // catch ends the command without any message.
            var lastFile = _serilogConfigurator.GetLogs().OrderByDescending(file => file.LastWriteTimeUtc).First();

            // "Log" is passed as the share title along with the selected file.
            await _shareService.ShareFileAsync("Log", lastFile);
        }
        catch
        {
            // Hide exception to user
        }
    }

    private async Task OnAddGiftCardCommandAsync()
    {
        await _popupService.ShowPopupAsync<TopUpWithGiftCardViewModel>();
    }

    /// <summary>
    /// Guarded by _isDisposed, so repeated calls are no-ops. Only the subscriptions are released
    /// here.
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
    #endregion

    #region IDisposable
    public void Dispose()
    {
        // Calls the guarded overload with disposing set to true.
        Dispose(true);
    }
    #endregion
}
