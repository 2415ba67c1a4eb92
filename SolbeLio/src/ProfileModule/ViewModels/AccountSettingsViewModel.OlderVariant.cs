/*
 * Presents account settings as a popup. It tracks the current member and whether any nutritional
 * preferences exist by subscribing to two subjects when constructed. It exposes async commands
 * that open child popups, open an external link or sign out. Every command handler returns at once
 * after a log-out has been accepted. Several handlers close this popup depending on the result the
 * child popup reports. Both subscriptions are held in one CompositeDisposable that Dispose
 * releases.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm;
using NORRATEC.Mvvm.Interfaces;
using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using SolbeLio.CoreModule.BaseObjects;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.NavigationModels;

namespace SolbeLio.ProfileModule.ViewModels;

/// <summary>
/// Provides properties and commands for the Account Settings View
/// </summary>
public sealed class AccountSettingsViewModel : SolbeLioPopupViewModelBase, IDisposable
{
    private readonly IExternalBrowserService _externalBrowserService;
    private readonly IGenericPopupService _genericPopupService;
    private readonly ISolbeLioAuthService _solbeLioAuthService;

    /// <summary>
    /// Sources of member and app-settings updates, each subscribed exactly once from the
    /// constructor.
    /// </summary>
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly SolbeLioAppSettingsSubject _solbeLioAppSettingsSubject;
    /// <summary>
    /// Collects both subscriptions so a single Dispose call ends them together.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    private bool _isDisposed;

    /// <summary>
    /// Set only after the user accepts the log-out prompt and never cleared, so every command
    /// handler that checks it first becomes inert for the rest of this instance's life.
    /// </summary>
    private bool _isLogOutInProgress;

    /// <summary>Gets a value indicating whether the member is logged in.</summary>
    public bool IsMemberLogged => Member?.IsMemberLogged ?? false;

    private SolbeLioMember _member;

    /// <summary>Gets or sets the member of the SolbeLio application.</summary>
    public SolbeLioMember Member
    {
        get => _member;
        // IsMemberLogged is computed from Member and has no setter of its own, so the callback
        // here raises its change notification whenever Member changes.
        private set => SetProperty(ref _member, value, () => OnPropertyChanged(nameof(IsMemberLogged)));
    }

    private bool _areNutritionalPreferencesEnabled;

    /// <summary>Gets or sets a value indicating whether nutritional preferences are enabled.</summary>
    public bool AreNutritionalPreferencesEnabled
    {
        get => _areNutritionalPreferencesEnabled;
        private set => SetProperty(ref _areNutritionalPreferencesEnabled, value);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AccountSettingsViewModel"/> class.
    /// </summary>
    /// <param name="navigationService">The navigation service.</param>
    /// <param name="popupService">The popup service.</param>
    /// <param name="externalBrowserService">The external browser service.</param>
    /// <param name="genericPopupService">The popup service.</param>
    /// <param name="solbeLioAuthService">The SolbeLio Auth service.</param>
    /// <param name="instanceSettings">The instance settings.</param>
    /// <param name="solbeLioSolbeLioMemberSubject">The SolbeLio member subject.</param>
    /// <param name="solbeLioAppSettingsSubject">The SolbeLio app settings subject.</param>
    public AccountSettingsViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        IExternalBrowserService externalBrowserService,
        IGenericPopupService genericPopupService,
        ISolbeLioAuthService solbeLioAuthService,
        ISolbeLioInstanceSettings instanceSettings,
        SolbeLioMemberSubject solbeLioSolbeLioMemberSubject,
        SolbeLioAppSettingsSubject solbeLioAppSettingsSubject)
        : base(navigationService, popupService)
    {
        _externalBrowserService = externalBrowserService;
        _genericPopupService = genericPopupService;
        _solbeLioAuthService = solbeLioAuthService;
        _solbeLioMemberSubject = solbeLioSolbeLioMemberSubject;
        _solbeLioAppSettingsSubject = solbeLioAppSettingsSubject;
        // Read once at construction; later changes to the instance settings are not picked up
        // here.
        IsContactUsEnabled = instanceSettings.IsContactUsEnabled;

        // Must exist before SubscribeToObservables runs, because both subscriptions are added to
        // it there.
        _disposable = new CompositeDisposable();

        ShowAccountDetailsCommand = new AsyncRelayCommand(OnShowAccountDetailsCommandAsync);
        ShowMyPermissionsCommand = new AsyncRelayCommand(OnShowMyPermissionsCommandAsync);
        ShowNutritionalInformationCommand = new AsyncRelayCommand(OnShowNutritionalInformationCommandAsync);
        LogOutCommand = new AsyncRelayCommand(OnLogOutCommandAsync);
        DeleteAccountCommand = new AsyncRelayCommand(OnDeleteAccountCommandAsync);
        OpenPastOrderPopupCommand = new AsyncRelayCommand(OnOpenPastOrderPopupCommandAsync);
        OpenExternalLinkCommand = new AsyncRelayCommand<string>(OnOpenExternalLinkCommandAsync);
        OpenMyCardsCommand = new AsyncRelayCommand(OnOpenMyCardsCommandAsync);
        ShowChangePasswordCommand = new AsyncRelayCommand(OnShowChangePasswordPopupCommandAsync);
        OpenContactUsCommand = new AsyncRelayCommand(OnOnOpenContactUsCommandAsync);

        // Runs last, after every field and command is assigned, so a handler invoked during
        // subscription finds the object fully set up.
        SubscribeToObservables();
    }

    private void SubscribeToObservables()
    {
        _solbeLioMemberSubject
            .Subscribe(OnMemberChanged)
            .DisposeWith(_disposable);

        // A null settings object or a null NutritionalPreferenceSetting gives false without
        // touching Preferences. Otherwise the flag is the negated IsNullOrEmpty check of the
        // Preferences collection.
        _solbeLioAppSettingsSubject
            .Subscribe(
                settings => AreNutritionalPreferencesEnabled =
                    settings?.NutritionalPreferenceSetting is not null
                    && !settings.NutritionalPreferenceSetting.Preferences.IsNullOrEmpty())
            .DisposeWith(_disposable);
    }

    /// <summary>
    /// A null member closes this popup and leaves Member holding its last value. A non-null member
    /// replaces Member and updates IsMemberLogged through the setter's callback.
    /// </summary>
    private void OnMemberChanged(SolbeLioMember member)
    {
        if (member is null)
        {
            OnClosePopupCommand();
            return;
        }

        Member = member;
    }

    private async Task OnOpenPastOrderPopupCommandAsync()
    {
        if (_isLogOutInProgress)
        {
            return;
        }

        // BeginShowPopupAsync yields a delegate, and invoking that delegate waits for the popup's
        // result, hence the two awaits.
        PastOrdersResultModel result = await (await _popupService.BeginShowPopupAsync<PastOrdersViewModel, PastOrdersResultModel>()).Invoke();

        // StartOrder and Reorder take the same path: close this popup, close the past-orders
        // popup, and only then navigate to the order page. Any other result only closes the
        // past-orders popup and keeps this one open.
        switch (result.Type)
        {
            case PastOrdersResultType.StartOrder:
            case PastOrdersResultType.Reorder:
                await _popupService.ClosePopupAsync<AccountSettingsViewModel>(false);
                await _popupService.ClosePopupAsync<PastOrdersViewModel>();
                await _navigationService.NavigateToAsync<OrderViewModel>();
                break;
            default:
                await _popupService.ClosePopupAsync<PastOrdersViewModel>();
                break;
        }
    }

    private async Task OnShowAccountDetailsCommandAsync()
    {
        if (_isLogOutInProgress)
        {
            return;
        }

        // Only the EmailVerificationRequired result closes this popup; any other result leaves it
        // showing.
        if (await _popupService.ShowPopupAsync<AccountDetailsViewModel, AccountDetailsResult>() ==
            AccountDetailsResult.EmailVerificationRequired)
        {
            ClosePopup.Invoke();
        }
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

        // The returned model is read without a null check, so this call has to hand back a model.
        // The popup closes only when IsDeleted is true.
        DeleteAccountResultModel resultModel = await _popupService.ShowPopupAsync<DeleteAccountViewModel, DeleteAccountResultModel>();
        if (resultModel.IsDeleted)
        {
            ClosePopup.Invoke();
        }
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

        // The flag below is set only on Accept, so declining the prompt leaves every command
        // working as before.
        GenericPopupResult popupResult = await _genericPopupService.ShowGenericPopupAsync(GenericPopupType.LogOut);
        if (popupResult == GenericPopupResult.Accept)
        {
            // Set before awaiting SignOutAsync so that any command fired while sign-out runs
            // returns early. The popup closes only after SignOutAsync completes.
            _isLogOutInProgress = true;
            await _solbeLioAuthService.SignOutAsync();
            ClosePopup.Invoke();
        }
    }

    private async Task OnOpenExternalLinkCommandAsync(string url)
    {
        if (_isLogOutInProgress)
        {
            return;
        }

        // The command parameter is passed through as given, with no checks on the URL here.
        await _externalBrowserService.OpenAsync(url);
    }

    private async Task OnShowChangePasswordPopupCommandAsync()
    {
        if (_isLogOutInProgress)
        {
            return;
        }

        // As with account deletion, the model is read directly and the popup closes only when
        // IsPasswordChanged is true.
        ChangePasswordResultModel model = await _popupService.ShowPopupAsync<ChangePasswordViewModel, ChangePasswordResultModel>();
        if (model.IsPasswordChanged)
        {
            ClosePopup.Invoke();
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

    /// <summary>
    /// A repeated call returns at the guard. When disposing is true, both subscriptions end, so
    /// later member or settings updates no longer reach this instance.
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

        // Set even when disposing is false, so a later call with true will not release the
        // subscriptions.
        _isDisposed = true;
    }

    /// <inheritdoc />
    public void Dispose() => Dispose(true);
}
