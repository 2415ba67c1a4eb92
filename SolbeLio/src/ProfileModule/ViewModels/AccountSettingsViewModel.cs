/*
 * Implements the account settings popup, which exposes one command per settings entry. Each
 * command opens a child popup, opens an external link, signs out, or starts an order from a chosen
 * store. The constructor reads the feature flags once and subscribes to the member and app
 * settings subjects, which keep Member and AreNutritionalPreferencesEnabled current. A null member
 * closes the popup. Once sign-out is confirmed, a flag stays set so that most commands return at
 * once. Disposing the view model ends both subscriptions.
 */
using System;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Threading.Tasks;
using System.Windows.Input;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Enums;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.NavigationModels;
using SolbeLio.StoresModule.NavigationModels;
using SolbeLio.StoresModule.ViewModels;
using MITAREL.Agnostics.Abstractions.Extensions;
using ApiService.Services.Subjects;

namespace SolbeLio.ProfileModule.ViewModels;

/// <summary>
/// Owns two subject subscriptions held in _disposable, so whoever creates it must call Dispose to
/// end them.
/// </summary>
public sealed class AccountSettingsViewModel : NorratecPopupViewModelBase, IDisposable
{
    #region Fields

    private readonly IExternalBrowserService _externalBrowserService;
    private readonly IGenericPopupService _genericPopupService;
    private readonly ISolbeLioAuthService _solbeLioAuthService;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly SolbeLioAppSettingsSubject _solbeLioAppSettingsSubject;
    private readonly IOrderConfigHelper _orderConfigHelper;
    private readonly CompositeDisposable _disposable;

    private bool _isDisposed;
    /// <summary>
    /// Set just before sign-out starts and never reset, so this instance ignores later guarded
    /// commands for the rest of its life.
    /// </summary>
    private bool _isLogOutInProgress;

    private SolbeLioMember _member;
    private bool _areNutritionalPreferencesEnabled;

    #endregion

    #region Properties

    /// <summary>
    /// Recomputed on each read from the current member, and announced through the Member setter's
    /// change callback.
    /// </summary>
    public bool IsMemberLogged => Member.IsMemberLogged();

    public bool IsContactUsEnabled { get; }

    public bool IsDeliveryEnabled { get; }

    public bool IsPayByCardSupported { get; }

    public SolbeLioMember Member
    {
        get => _member;
        // The callback raises IsMemberLogged only when SetProperty reports an actual change, so
        // bindings to it refresh together with Member.
        private set => SetProperty(ref _member, value, () => OnPropertyChanged(nameof(IsMemberLogged)));
    }

    public bool AreNutritionalPreferencesEnabled
    {
        get => _areNutritionalPreferencesEnabled;
        private set => SetProperty(ref _areNutritionalPreferencesEnabled, value);
    }

    #endregion

    #region Commands

    public ICommand ShowAccountDetailsCommand { get; }

    public ICommand ShowMyAddressesCommand { get; }

    public ICommand OpenPastOrderPopupCommand { get; }

    public ICommand OpenMyCardsCommand { get; }

    public ICommand ShowMyPermissionsCommand { get; }

    public ICommand ShowNutritionalInformationCommand { get; }

    public ICommand OpenExternalLinkCommand { get; }

    public ICommand LogOutCommand { get; }

    public ICommand DeleteAccountCommand { get; }

    public ICommand ShowChangePasswordCommand { get; }

    public ICommand OpenContactUsCommand { get; }

    public ICommand ShowStoresCommand { get; }

    #endregion

    #region Constructor

    public AccountSettingsViewModel(IAppNavigationService navigationService,
                                    IPopupService popupService,
                                    IExternalBrowserService externalBrowserService,
                                    IGenericPopupService genericPopupService,
                                    ISolbeLioAuthService solbeLioAuthService,
                                    ISolbeLioInstanceSettings instanceSettings,
                                    SolbeLioMemberSubject solbeLioSolbeLioMemberSubject,
                                    SolbeLioAppSettingsSubject solbeLioAppSettingsSubject,
                                    ApiInfoSubject apiInfoSubject,
                                    IPaymentBusinessLogic paymentBusinessLogic,
                                    IOrderConfigHelper orderConfigHelper)
        : base(navigationService, popupService)
    {
        _externalBrowserService = externalBrowserService;
        _genericPopupService = genericPopupService;
        _solbeLioAuthService = solbeLioAuthService;
        _solbeLioMemberSubject = solbeLioSolbeLioMemberSubject;
        _solbeLioAppSettingsSubject = solbeLioAppSettingsSubject;
        _orderConfigHelper = orderConfigHelper;
        // These three flags are read once here and have no setter, so later changes to settings,
        // API info or payment types are not reflected in this instance.
        IsContactUsEnabled = instanceSettings.IsContactUsEnabled;
        IsDeliveryEnabled = apiInfoSubject.Value.HasFeature(Feature.Delivery);
        IsPayByCardSupported = paymentBusinessLogic.SupportedPaymentTypes.HasFlag(NorratecPaymentTypes.Card);

        // Created before SubscribeToObservables runs, because each subscription is added to it
        // there.
        _disposable = new CompositeDisposable();

        ShowAccountDetailsCommand = new AsyncRelayCommand(OnShowAccountDetailsCommandAsync);
        ShowMyAddressesCommand = new AsyncRelayCommand(OnShowMyAddressesCommandAsync);
        ShowMyPermissionsCommand = new AsyncRelayCommand(OnShowMyPermissionsCommandAsync);
        ShowNutritionalInformationCommand = new AsyncRelayCommand(OnShowNutritionalInformationCommandAsync);
        LogOutCommand = new AsyncRelayCommand(OnLogOutCommandAsync);
        DeleteAccountCommand = new AsyncRelayCommand(OnDeleteAccountCommandAsync);
        OpenPastOrderPopupCommand = new AsyncRelayCommand(OnOpenPastOrderPopupCommandAsync);
        OpenExternalLinkCommand = new AsyncRelayCommand<string>(OnOpenExternalLinkCommandAsync);
        OpenMyCardsCommand = new AsyncRelayCommand(OnOpenMyCardsCommandAsync);
        ShowChangePasswordCommand = new AsyncRelayCommand(OnShowChangePasswordPopupCommandAsync);
        OpenContactUsCommand = new AsyncRelayCommand(OnOnOpenContactUsCommandAsync);
        ShowStoresCommand = new AsyncRelayCommand(OnShowStoresCommandAsync);

        // Runs last so that every field the callbacks touch is already assigned when a subject
        // delivers its current value.
        SubscribeToObservables();
    }

    #endregion

    #region Init

    private void SubscribeToObservables()
    {
        _solbeLioMemberSubject
            .Subscribe(OnMemberChanged)
            .DisposeWith(_disposable);

        _solbeLioAppSettingsSubject
            .Subscribe(settings =>
            {
                // True only when settings, its NutritionalPreferenceSetting and a non-empty
                // Preferences list are all present; for example, null settings or an empty list
                // both give false.
                AreNutritionalPreferencesEnabled = settings?.NutritionalPreferenceSetting != null && !settings.NutritionalPreferenceSetting.Preferences.IsNullOrEmpty();
            })
            .DisposeWith(_disposable);
    }
    #endregion

    #region Event handlers

    /// <summary>
    /// Receives every member value from the subject. A null member means nobody is signed in, so
    /// the popup is closed and Member keeps its last value instead of becoming null.
    /// </summary>
    private void OnMemberChanged(SolbeLioMember member)
    {
        if (member == null)
        {
            OnClosePopupCommand();
            return;
        }

        Member = member;
    }

    #endregion

    #region Processing

    private async Task OnShowStoresCommandAsync()
    {
        // If no location was chosen in the stores popup, shouldContinue stays false and nothing
        // else happens.
        StoresPopupResultModel result = await _popupService.ShowPopupAsync<StoresViewModel, StoresPopupResultModel>();

        bool shouldContinue = result.SelectedLocation != null;

        if (shouldContinue)
        {
            // Whether the flow goes on is decided by StartOrderAsync's boolean result.
            shouldContinue = await _orderConfigHelper.StartOrderAsync(new OrderConfigModel(result.SelectedLocation!.LocationNo, null));
        }

        if (shouldContinue)
        {
            // This popup is closed before navigating, so the order view is not left underneath it.
            await _popupService.ClosePopupAsync<AccountSettingsViewModel>(false);
            await _navigationService.NavigateToAsync<OrderViewModel>();
        }
    }

    private async Task OnOpenPastOrderPopupCommandAsync()
    {
        if (_isLogOutInProgress)
        {
            return;
        }

        // BeginShowPopupAsync yields a delegate, and invoking it waits for the past-orders result.
        var result = await (await _popupService.BeginShowPopupAsync<PastOrdersViewModel, PastOrdersResultModel>()).Invoke();

        // Reorder and StartOrder close this settings popup first and then the past-orders popup.
        // Any other result closes only the past-orders popup, so the user returns here.
        if (result.Type is PastOrdersResultType.Reorder or PastOrdersResultType.StartOrder)
        {
            await _popupService.ClosePopupAsync<AccountSettingsViewModel>(false);
            await _popupService.ClosePopupAsync<PastOrdersViewModel>(true);
        }
        else
        {
            await _popupService.ClosePopupAsync<PastOrdersViewModel>(true);
        }
    }

    private async Task OnShowAccountDetailsCommandAsync()
    {
        if (_isLogOutInProgress)
        {
            return;
        }

        AccountDetailsResult result = await _popupService.ShowPopupAsync<AccountDetailsViewModel, AccountDetailsResult>();

        // Any other result keeps the settings popup open.
        if (result == AccountDetailsResult.EmailVerificationRequired)
        {
            OnClosePopupCommand();
        }
    }

    private async Task OnShowMyAddressesCommandAsync()
    {
        if (_isLogOutInProgress)
        {
            return;
        }

        await _popupService.ShowPopupAsync<MyAddressesViewModel>();
    }

    private async Task OnShowMyPermissionsCommandAsync()
    {
        if (_isLogOutInProgress)
        {
            return;
        }

        await _popupService.ShowPopupAsync<MyPermissionViewModel>();
    }

    private async Task OnShowNutritionalInformationCommandAsync()
    {
        if (_isLogOutInProgress)
        {
            return;
        }

        await _popupService.ShowPopupAsync<NutritionalInformationViewModel>();
    }

    private async Task OnDeleteAccountCommandAsync()
    {
        if (_isLogOutInProgress)
        {
            return;
        }

        await _popupService.ShowPopupAsync<DeleteAccountViewModel>();
    }

    private async Task OnOpenMyCardsCommandAsync()
    {
        if (_isLogOutInProgress)
        {
            return;
        }

        await _popupService.ShowPopupAsync<MyCardsViewModel>();
    }

    private async Task OnLogOutCommandAsync()
    {
        if (_isLogOutInProgress)
        {
            return;
        }

        // Nothing changes unless the user accepts the log-out confirmation.
        var result = await _genericPopupService.ShowGenericPopupAsync(GenericPopupType.LogOut);

        if (result == GenericPopupResult.Accept)
        {
            // The flag is set before awaiting SignOutAsync, so commands invoked during that await
            // return immediately.
            _isLogOutInProgress = true;
            await _solbeLioAuthService.SignOutAsync();
            OnClosePopupCommand();
        }
    }

    private async Task OnOpenExternalLinkCommandAsync(string url)
    {
        if (_isLogOutInProgress)
        {
            return;
        }

        // The link comes from the command parameter bound in the view and is passed on unchanged.
        await _externalBrowserService.OpenAsync(url);
    }

    private async Task OnShowChangePasswordPopupCommandAsync()
    {
        if (_isLogOutInProgress)
        {
            return;
        }

        var result = await _popupService.ShowPopupAsync<ChangePasswordViewModel, ChangePasswordResultModel>();
        // A changed password also signs the user out in ChangePasswordViewModel, so this popup
        // closes too.
        if (result.IsPasswordChanged)
        {
            OnClosePopupCommand();
        }
    }

    private async Task OnOnOpenContactUsCommandAsync()
    {
        if (_isLogOutInProgress)
        {
            return;
        }

        await _popupService.ShowPopupAsync<ContactUsViewModel>();
    }
    #endregion

    #region Disposable

    /// <summary>
    /// Repeated calls are no-ops because of _isDisposed. Disposing _disposable ends both subject
    /// subscriptions.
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
    #endregion
}
