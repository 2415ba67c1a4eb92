/*
 * Backs a popup that has a log-in tab, a sign-up tab and social sign-in. The constructor builds
 * reactive pipelines once. They watch the entry fields, wait for 500 ms of quiet typing, run local
 * and remote checks, and write the results into ValidationState properties. The setters of those
 * properties raise CanLogin, CanSignUp and error-text notifications for the view. The commands
 * read those states and the validators' values, call the log-in, sign-up, member and social
 * sign-in services, and then either close the popup or show an error toast. The popup will not
 * close while IsLoading is true. Every subscription and every validator in use is released through
 * one CompositeDisposable when Dispose runs.
 */
namespace SolbeLio.ProfileModule.ViewModels;

using ApiService.DTO.LoyaltyApp;
using CommonModule.Enums;
using CommunityToolkit.Mvvm.Input;
using CoreModule.Enums;
using CoreModule.Interfaces;
using CoreModule.Interfaces.Services;
using CoreModule.Models;
using CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using CoreModule.Validators;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NavigationModels;
using ReactiveUI;
using System;
using System.Linq;
using System.Reactive;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using SolbeLio.ProfileModule.Enums;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Models.Events;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;
using HomeViewModel = HomeModule.ViewModels.HomeViewModel;

/// <summary>
/// The inherited popup base supplies the navigation and popup services and the _cancellationToken
/// that every remote check and command here passes on.
/// </summary>
public sealed class LogInSignUpViewModel : NorratecPopupViewModelBase, IDisposable, IInitializeWith<LogInSignUpNavigationModel>
{
    /// <summary>
    /// Holds every subscription made in SubscribeToObservables and all five validators, including
    /// the two that are injected, so a single Dispose call tears them all down.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    private readonly ISolbeLioMemberService _solbeLioMemberService;
    private readonly ISolbeLioLogInService _solbeLioLogInService;
    private readonly ISolbeLioSignUpService _solbeLioSignUpService;
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly IAsyncHelper _asyncHelper;
    private readonly ISolbeLioSignWithAppleService _solbeLioSignWithAppleService;
    private readonly ISolbeLioAppSettingsService _solbeLioAppSettingsService;
    private readonly IExternalBrowserService _externalBrowserService;
    private readonly IFacebookLoginService _facebookLoginService;
    private readonly IMitarelAnalyticsService _mitarelAnalyticsService;

    private bool _isDisposed;
    /// <summary>
    /// Only SignUpValidateEmailAddressAsync sets this, when the server reports a member with that
    /// address, and every email edit clears it. It decides which text SignUpEmailAddressErrorText
    /// returns.
    /// </summary>
    private bool _signUpEmailAddressExists;
    /// <summary>
    /// Partial member id returned by the last email check. The new member gets it only when the
    /// mobile number validator has no partial id of its own.
    /// </summary>
    private long? _emailAddressPartialMemberId;
    /// <summary>
    /// Becomes true on the first change to any watched sign-up input and is never cleared here.
    /// OnClosePopupCommand reads it to decide whether to log the abandonment event.
    /// </summary>
    private bool _anySignUpEntryModified;
    private bool _isLoading;
    private bool _isFacebookLoginAvailable;
    private bool _isSocialMemberLoginLoading;
    private string? _logInMobileNumber;
    private LoyaltyAppCountryAssignmentModel? _logInSelectedCountryAssignment;
    private ValidationState _logInMobileNumberValidationState;
    private string? _logInPassword;
    private ValidationState _logInPasswordValidationState;
    private ValidationState _signUpFirstNameValidationState;
    private ValidationState _signUpLastNameValidationState;
    private ValidationState _passwordValidationState;
    private ValidationState _signUpBirthdayValidationState;
    private string? _signUpEmailAddress;
    private ValidationState _signUpEmailValidationState;
    private bool _isMarketingAllowed;
    private bool _isTermsOfUseCheckboxInvalid;
    private bool _termsAccepted;

    public bool IsSignWithAppleAvailable => _solbeLioSignWithAppleService.IsSignWithAppleAvailable;

    /// <summary>
    /// The password only has to be non-empty, but the number must have passed the remote existence
    /// check. NotValidated and Validating both keep log-in disabled, and this also gates
    /// LogInCommand.
    /// </summary>
    public bool CanLogin => LogInMobileNumberValidationState == ValidationState.Success && !string.IsNullOrEmpty(LogInPassword);

    /// <summary>
    /// Recomputed on every read. The state setters and validator subscriptions only raise a change
    /// notification so that the view reads it again.
    /// </summary>
    public bool CanSignUp => ValidateCanSignUp();

    public ConcurrentObservableList<LoyaltyAppCountryAssignmentModel> CountryAssignments { get; }

    public MobileNumberValidator MobileNumberValidator { get; }

    public PasswordValidator PasswordValidator { get; }

    public bool IsBirthdayRequired { get; }

    public NameSurnameValidator SignUpFirstNameValidator { get; }

    public NameSurnameValidator SignUpLastNameValidator { get; }

    public BirthdayValidator SignUpBirthdayValidator { get; }

    /// <summary>
    /// An empty or null address gives the mandatory text. An address the server already knows gives
    /// the exists text. Any other failure gives the format text.
    /// </summary>
    public string SignUpEmailAddressErrorText
    {
        get
        {
            if (SignUpEmailAddress.IsNullOrEmpty())
            {
                return TextResources.MandatoryFieldErrorText;
            }

            return _signUpEmailAddressExists ? TextResources.SignUpEmailExistErrorText : TextResources.SignUpEmailNotValidErrorText;
        }
    }

    public LogInSignUpTab InitialTab { get; private set; }

    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value);
    }

    public bool IsFacebookLoginAvailable
    {
        get => _isFacebookLoginAvailable;
        private set => SetProperty(ref _isFacebookLoginAvailable, value);
    }

    /// <summary>
    /// Returns empty unless the state is Error. A number outside the selected country's length
    /// range then gets the incomplete text. Any other failure gets the not-found text, including a
    /// regex mismatch whose length is within range.
    /// </summary>
    public string LogInMobileNumberErrorText
    {
        get
        {
            if (LogInMobileNumberValidationState != ValidationState.Error)
            {
                return string.Empty;
            }

            if (!IsLogInMobileNumberLengthValid(LogInMobileNumber))
            {
                return TextResources.NotCompleteMobileNumberValidationErrorText;
            }

            return TextResources.LogInMobileNumberNotFoundErrorText;
        }
    }

    public bool IsSocialMemberLoginLoading
    {
        get => _isSocialMemberLoginLoading;
        // Copies its value into IsLoading, so a social sign-in that is still running also stops
        // the popup from closing.
        private set => SetProperty(ref _isSocialMemberLoginLoading, value, () => IsLoading = value);
    }

    public string? LogInMobileNumber
    {
        get => _logInMobileNumber;
        set => SetProperty(ref _logInMobileNumber, value);
    }

    public LoyaltyAppCountryAssignmentModel? LogInSelectedCountryAssignment
    {
        get => _logInSelectedCountryAssignment;
        set => SetProperty(ref _logInSelectedCountryAssignment, value);
    }

    public ValidationState LogInMobileNumberValidationState
    {
        get => _logInMobileNumberValidationState;
        // CanLogin is raised on every change. The error text is raised only on Error, because it
        // is empty in every other state.
        private set => SetProperty(ref _logInMobileNumberValidationState, value, () =>
        {
            OnPropertyChanged(nameof(CanLogin));
            if (value == ValidationState.Error)
            {
                OnPropertyChanged(nameof(LogInMobileNumberErrorText));
            }
        });
    }

    public string? LogInPassword
    {
        get => _logInPassword;
        // Any edit to the password clears the Error left by a failed log-in and re-raises
        // CanLogin.
        set => SetProperty(ref _logInPassword, value, () =>
        {
            OnPropertyChanged(nameof(CanLogin));
            LogInPasswordValidationState = ValidationState.NotValidated;
        });
    }

    public ValidationState LogInPasswordValidationState
    {
        get => _logInPasswordValidationState;
        private set => SetProperty(ref _logInPasswordValidationState, value);
    }

    /// <summary>
    /// Only raises CanSignUp. CanSignUp reads SignUpFirstNameValidator.IsValid, not this state, so
    /// this state drives only what the view shows.
    /// </summary>
    public ValidationState SignUpFirstNameValidationState
    {
        get => _signUpFirstNameValidationState;
        private set => SetProperty(ref _signUpFirstNameValidationState, value, () => OnPropertyChanged(nameof(CanSignUp)));
    }

    public ValidationState SignUpLastNameValidationState
    {
        get => _signUpLastNameValidationState;
        private set => SetProperty(ref _signUpLastNameValidationState, value, () => OnPropertyChanged(nameof(CanSignUp)));
    }

    public ValidationState PasswordValidationState
    {
        get => _passwordValidationState;
        // Public because the reset and button-press paths write it. CanSignUp reads
        // PasswordValidator.IsValid rather than this state.
        set => SetProperty(ref _passwordValidationState, value, () => OnPropertyChanged(nameof(CanSignUp))
        );
    }

    public ValidationState SignUpBirthdayValidationState
    {
        get => _signUpBirthdayValidationState;
        set => SetProperty(ref _signUpBirthdayValidationState, value, () => OnPropertyChanged(nameof(CanSignUp)));
    }

    public string? SignUpEmailAddress
    {
        get => _signUpEmailAddress;
        set => SetProperty(ref _signUpEmailAddress, value);
    }

    public ValidationState SignUpEmailValidationState
    {
        get => _signUpEmailValidationState;
        // Among the CanSignUp terms, only the email is judged by a state and not by a validator.
        // Sign-up therefore stays disabled until the remote email check returns Success.
        private set => SetProperty(ref _signUpEmailValidationState, value, () =>
        {
            OnPropertyChanged(nameof(CanSignUp));

            if (value == ValidationState.Error)
            {
                OnPropertyChanged(nameof(SignUpEmailAddressErrorText));
            }
        });
    }

    public bool IsMarketingAllowed
    {
        get => _isMarketingAllowed;
        set => SetProperty(ref _isMarketingAllowed, value);
    }

    public bool IsTermsOfUseCheckboxInvalid
    {
        get => _isTermsOfUseCheckboxInvalid;
        private set => SetProperty(ref _isTermsOfUseCheckboxInvalid, value);
    }

    public bool TermsAccepted
    {
        get => _termsAccepted;
        // Any assignment, true or false, clears the invalid flag that ValidateOnButtonPressed
        // raises. It then re-raises CanSignUp, because TermsAccepted is one of its terms.
        set
        {
            SetProperty(ref _termsAccepted, value);
            IsTermsOfUseCheckboxInvalid = false;
            OnPropertyChanged(nameof(CanSignUp));
        }
    }

    public ICommand ForgotPasswordCommand { get; }

    public ICommand LogInCommand { get; }

    public ICommand CreateAccountCommand { get; }

    public ICommand OpenExternalLinkCommand { get; }

    public ICommand FacebookLoginCommand { get; }

    public ICommand SignWithAppleCommand { get; }

    public ICommand ClearSignupBirthdayCommand { get; }

    public LogInSignUpViewModel(
        IAppNavigationService navigationService, IPopupService popupService,
        ISolbeLioMemberService solbeLioMemberService,
        ISolbeLioLogInService solbeLioLogInService, ISolbeLioSignUpService solbeLioSignUpService,
        MobileNumberValidator mobileNumberValidator, PasswordValidator passwordValidator,
        INotificationToasterManager notificationToasterManager,
        IAsyncHelper asyncHelper,
        ISolbeLioSignWithAppleService solbeLioSignWithAppleService,
        ISolbeLioInstanceSettings instanceSettings,
        ISolbeLioAppSettingsService solbeLioAppSettingsService,
        IExternalBrowserService externalBrowserService,
        IFacebookLoginService facebookLoginService,
        IMitarelAnalyticsService mitarelAnalyticsService)
        : base(navigationService, popupService)
    {
        _solbeLioMemberService = solbeLioMemberService;
        _solbeLioLogInService = solbeLioLogInService;
        _solbeLioSignUpService = solbeLioSignUpService;
        _notificationToasterManager = notificationToasterManager;
        _asyncHelper = asyncHelper;
        _solbeLioSignWithAppleService = solbeLioSignWithAppleService;
        _solbeLioAppSettingsService = solbeLioAppSettingsService;
        _externalBrowserService = externalBrowserService;
        _facebookLoginService = facebookLoginService;
        _mitarelAnalyticsService = mitarelAnalyticsService;

        MobileNumberValidator = mobileNumberValidator;

        PasswordValidator = passwordValidator;

        // Created before any validator is added or any pipeline is subscribed, since both are
        // stored in it.
        _disposable = [];

        IsBirthdayRequired = instanceSettings.IsBirthdayRequired;
        SignUpFirstNameValidator = new NameSurnameValidator();
        SignUpLastNameValidator = new NameSurnameValidator();
        SignUpBirthdayValidator = new BirthdayValidator(IsBirthdayRequired, instanceSettings.MinimumMemberAge);
        // Validated once here so that IsValid holds a computed result even if the user never
        // touches the birthday field.
        SignUpBirthdayValidator.Validate();

        _disposable.Add(SignUpFirstNameValidator);
        _disposable.Add(SignUpLastNameValidator);
        _disposable.Add(SignUpBirthdayValidator);
        // The injected validators are disposed together with this view model, so the instances
        // passed in must not be shared elsewhere.
        _disposable.Add(mobileNumberValidator);
        _disposable.Add(passwordValidator);

        CountryAssignments = [];

        ForgotPasswordCommand = new AsyncRelayCommand(OnForgotPasswordCommandAsync);
        // Log-in can run only while CanLogin holds.
        LogInCommand = new AsyncRelayCommand(OnLogInCommandAsync, () => CanLogin);
        CreateAccountCommand = new AsyncRelayCommand(OnCreateAccountCommandAsync);
        OpenExternalLinkCommand = new AsyncRelayCommand<string>(OnOpenExternalLinkCommandAsync);
        FacebookLoginCommand = new AsyncRelayCommand(OnFacebookLoginCommandAsync);
        SignWithAppleCommand = new AsyncRelayCommand(OnSignWithAppleCommandAsync);
        ClearSignupBirthdayCommand = new RelayCommand(OnClearSignupBirthdayCommand);

        // Runs last, because the pipelines subscribe to validators that must already exist.
        SubscribeToObservables();
    }

    public async Task InitializeAsync(LogInSignUpNavigationModel navigationData)
    {
        InitialTab = navigationData.InitialTab;
        // Asks the Facebook service once per initialization whether sign-in is possible, and
        // stores the answer for the view.
        IsFacebookLoginAvailable = await _facebookLoginService.CanSignInAsync(_cancellationToken);

        await Task.CompletedTask;
    }

    public void ResetLogIn()
    {
        LogInMobileNumber = string.Empty;
        // Set explicitly because, when the number was already empty, no change reaches the number
        // pipeline to reset the state.
        LogInMobileNumberValidationState = ValidationState.NotValidated;
        LogInPassword = string.Empty;
    }

    public void ResetSignUp()
    {
        // Text fields are set to null rather than "". The name and email pipelines drop null after
        // the wait, so a reset leaves states at NotValidated and shows no errors.
        SignUpFirstNameValidator.Value = null;
        SignUpLastNameValidator.Value = null;
        SignUpEmailAddress = null;
        PasswordValidator.Value = null;
        PasswordValidationState = ValidationState.NotValidated;
        MobileNumberValidator.Reset();
        IsMarketingAllowed = false;
        // Going through the TermsAccepted setter also clears the terms-invalid flag.
        TermsAccepted = false;
        SignUpBirthdayValidator.Value = null;
        SignUpBirthdayValidationState = ValidationState.NotValidated;
    }

    protected override void OnClosePopupCommand()
    {
        // Closing is ignored while a log-in, sign-up or social sign-in runs, because each of these
        // keeps IsLoading true.
        if (IsLoading)
        {
            return;
        }

        if (_anySignUpEntryModified)
        {
            _mitarelAnalyticsService.LogEvent(new SignUpAbandonedMitarelAnalyticsEvent());
        }

        base.OnClosePopupCommand();
    }

    private async Task OnOpenExternalLinkCommandAsync(string? url)
    {
        await _externalBrowserService.OpenAsync(url);
    }

    private void SubscribeToObservables()
    {
        // Null settings are skipped. Each non-null emission replaces the whole country list.
        _solbeLioAppSettingsService.GetAppSettings(_cancellationToken)
            .Where(appSettings => appSettings is not null)
            .Subscribe(appSettings =>
            {
                CountryAssignments.ReplaceWith(appSettings.CountryAssignments);
            })
            .DisposeWith(_disposable);

        // Each distinct keystroke sets NotValidated at once, and only the last value after 500 ms
        // of quiet is checked. Example: typing "61", "612", "6123" quickly leads to one Validating
        // state and one LogInValidateMobileNumberAsync call, for "6123".
        this.GetPropertyChangedObservable(nameof(LogInMobileNumber))
            .Select(_ => LogInMobileNumber)
            .DistinctUntilChanged()
            .Do(_ => LogInMobileNumberValidationState = ValidationState.NotValidated)
            .Throttle(TimeSpan.FromMilliseconds(500))
            .Do(_ => LogInMobileNumberValidationState = ValidationState.Validating)
            .SelectTask(LogInValidateMobileNumberAsync, _cancellationToken)
            .Subscribe(validationState =>
            {
                LogInMobileNumberValidationState = validationState;
            })
            .DisposeWith(_disposable);

        // A change of country rechecks the current number straight away, since both the length
        // range and the existence check depend on the country. An empty number is skipped, so
        // picking a country first shows no error.
        this.WhenAnyValue(x => x.LogInSelectedCountryAssignment)
            .DistinctUntilChanged()
            .Select(_ => LogInMobileNumber)
            .Where(logInMobileNumber => !string.IsNullOrEmpty(logInMobileNumber))
            .Do(_ => LogInMobileNumberValidationState = ValidationState.Validating)
            .SelectTask(LogInValidateMobileNumberAsync, _cancellationToken)
            .Subscribe(validationState =>
            {
                LogInMobileNumberValidationState = validationState;
            })
            .DisposeWith(_disposable);

        // Each distinct birthday is validated with no wait and no null filter, so clearing it runs
        // Validate as well.
        SignUpBirthdayValidator
            .GetPropertyChangedObservable(nameof(SignUpBirthdayValidator.Value))
            .DistinctUntilChanged()
            .Subscribe(_ =>
            {
                SignUpBirthdayValidator.Validate();
                SignUpBirthdayValidationState = SignUpBirthdayValidator.IsValid
                    ? ValidationState.Success
                    : ValidationState.Error;
            })
            .DisposeWith(_disposable);

        MobileNumberValidator.IsMobileNumberValidatedChanged
            .Subscribe(_ => OnPropertyChanged(nameof(CanSignUp)))
            .DisposeWith(_disposable);

        // Any change to these six inputs marks the sign-up as modified. The terms and marketing
        // checkboxes are not watched.
        Observable
            .Merge(
                MobileNumberValidator.GetPropertyChangedObservable(nameof(MobileNumberValidator.MobileNumber)),
                PasswordValidator.GetPropertyChangedObservable(nameof(PasswordValidator.Value)),
                this.GetPropertyChangedObservable(nameof(SignUpEmailAddress)),
                SignUpFirstNameValidator.GetPropertyChangedObservable(nameof(SignUpFirstNameValidator.Value)),
                SignUpLastNameValidator.GetPropertyChangedObservable(nameof(SignUpLastNameValidator.Value)),
                SignUpBirthdayValidator.GetPropertyChangedObservable(nameof(SignUpBirthdayValidator.Value))
            )
            .Subscribe(_ => _anySignUpEntryModified = true)
            .DisposeWith(_disposable);

        // Each distinct value first clears the state, the exists flag and the partial id, so an
        // answer for an old address cannot outlive an edit. After 500 ms of quiet, non-null values
        // are checked. The "" from ValidateOnButtonPressed passes the filter and ends in Error,
        // which shows the mandatory text.
        this.WhenAnyValue(x => x.SignUpEmailAddress)
            .DistinctUntilChanged()
            .Do(_ =>
            {
                SignUpEmailValidationState = ValidationState.NotValidated;
                _signUpEmailAddressExists = false;
                _emailAddressPartialMemberId = null;
            })
            .Throttle(TimeSpan.FromMilliseconds(500))
            .Where(signUpEmailAddress => signUpEmailAddress != null)
            .Do(_ => SignUpEmailValidationState = ValidationState.Validating)
            .SelectTask(SignUpValidateEmailAddressAsync, _cancellationToken)
            .Subscribe(validationState =>
            {
                SignUpEmailValidationState = validationState;
            })
            .DisposeWith(_disposable);

        PasswordValidator.IsValidChanged
            .Subscribe(_ => OnPropertyChanged(nameof(CanSignUp)))
            .DisposeWith(_disposable);

        // After 500 ms of quiet, the state copies the validator's IsValid. Null is skipped, so an
        // untouched or reset field shows nothing, while "" set on a button press passes through
        // and gets a state.
        SignUpFirstNameValidator
            .WhenAnyValue(x => x.Value)
            .DistinctUntilChanged()
            .Do(_ => SignUpFirstNameValidationState = ValidationState.NotValidated)
            .Throttle(TimeSpan.FromMilliseconds(500))
            .Where(value => value != null)
            .Subscribe(_ =>
            {
                SignUpFirstNameValidationState = SignUpFirstNameValidator.IsValid
                    ? ValidationState.Success
                    : ValidationState.Error;
            })
            .DisposeWith(_disposable);

        // Same pipeline as the first name, for the last-name validator.
        SignUpLastNameValidator
            .WhenAnyValue(x => x.Value)
            .DistinctUntilChanged()
            .Do(_ => SignUpLastNameValidationState = ValidationState.NotValidated)
            .Throttle(TimeSpan.FromMilliseconds(500))
            .Where(value => value != null)
            .Subscribe(_ =>
            {
                SignUpLastNameValidationState = SignUpLastNameValidator.IsValid
                    ? ValidationState.Success
                    : ValidationState.Error;
            })
            .DisposeWith(_disposable);
    }

    private void OnClearSignupBirthdayCommand()
    {
        // Both are reset. The birthday pipeline may then write its own result for the null value.
        SignUpBirthdayValidationState = ValidationState.NotValidated;
        SignUpBirthdayValidator.Value = null;
    }

    private async Task OnLogInCommandAsync()
    {
        IsLoading = true;
        // The null-forgiving reads rely on the command gate. CanLogin needs a Success state, which
        // only LogInValidateMobileNumberAsync returns, and only after it has used the selected
        // country. CanLogin also needs a non-empty password.
        bool success = await _solbeLioLogInService.LogInAsync(LogInMobileNumber!, LogInSelectedCountryAssignment!.CountryId, LogInPassword!, _cancellationToken);

        // Cleared before the result is checked, so the popup can close on the success path and
        // stays usable after a failure.
        IsLoading = false;

        if (!success)
        {
            // Marks the password field. The LogInPassword setter clears this mark on the next
            // edit.
            LogInPasswordValidationState = ValidationState.Error;
            return;
        }

        // The member is fetched before the popup closes, and its IsEmailValidated flag decides
        // whether navigation follows.
        var member = await _solbeLioMemberService.GetMemberAsync(_cancellationToken);

        ClosePopup();

        if (!member.IsEmailValidated)
        {
            // Navigate to home page
            await _navigationService.NavigateToAsync<HomeViewModel>();
        }
    }

    private async Task OnForgotPasswordCommandAsync()
    {
        await _popupService.ShowPopupAsync<ForgotPasswordViewModel>();
    }

    private async Task OnCreateAccountCommandAsync()
    {
        // Set first so the popup cannot close mid-flow. Each exit path clears it again.
        IsLoading = true;
        // Forces every field the user never touched into validation, so that its errors appear.
        ValidateOnButtonPressed();
        // Read again after the forced validation. A press that comes before the debounced email
        // check has returned Success stops here as well.
        if (!CanSignUp)
        {
            IsLoading = false;
            return;
        }

        string? firstName = SignUpFirstNameValidator.Value;
        string? lastName = SignUpLastNameValidator.Value;
        DateTime? birthday = SignUpBirthdayValidator.Value;
        string? mobileNumber = MobileNumberValidator.MobileNumber;
        int countryId = MobileNumberValidator.SelectedCountryAssignment!.CountryId;
        string? emailAddress = SignUpEmailAddress;
        string? password = PasswordValidator.Value;
        bool isMarketingAllowed = IsMarketingAllowed;
        // The mobile validator's partial id wins, and the email check's id is the fallback.
        // Example: a mobile id of null and an email id of 42 sends 42.
        var newMember = new NewSolbeLioMember(firstName!, lastName!, birthday, mobileNumber!, countryId,
            emailAddress!, password!, isMarketingAllowed, MobileNumberValidator.MobileNumberPartialMemberId ?? _emailAddressPartialMemberId, MobileNumberValidator.VerificationCode);

        bool success = await _solbeLioSignUpService.RegisterMemberAsync(newMember, _cancellationToken);

        IsLoading = false;

        if (!success)
        {
            // On failure the entries stay as they are. The toast is fired without being awaited,
            // so IsLoading is already false when it appears.
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText));
            return;
        }

        ClosePopup();

        // The log-in popup is closed before the success popup opens, and the entered email is
        // passed to the success popup.
        await _popupService.ShowPopupAsync<RegistrationSuccessfulViewModel, RegistrationSuccessfulNavigationModel>(new RegistrationSuccessfulNavigationModel(SignUpEmailAddress!));
    }

    private void ValidateOnButtonPressed()
    {
        if (!TermsAccepted)
        {
            IsTermsOfUseCheckboxInvalid = true;
        }

        // Nulls become "" so the null filters in the name and email pipelines let them through,
        // and the checks that follow the wait show errors for untouched fields.
        if (SignUpFirstNameValidator.Value is null)
        {
            SignUpFirstNameValidator.Value = "";
        }

        if (SignUpLastNameValidator.Value is null)
        {
            SignUpLastNameValidator.Value = "";
        }

        if (MobileNumberValidator.MobileNumber is null)
        {
            MobileNumberValidator.MobileNumber = "";
        }

        if (PasswordValidator.Value is null)
        {
            PasswordValidator.Value = "";
        }

        if (SignUpEmailAddress is null)
        {
            SignUpEmailAddress = "";
        }

        // The names are validated at once, because their pipelines only update the state after the
        // 500 ms wait.
        SignUpFirstNameValidator.Validate();
        SignUpLastNameValidator.Validate();
        // The birthday was already validated on each change and in the constructor, so only its
        // state is refreshed here.
        SignUpBirthdayValidationState = SignUpBirthdayValidator.IsValid
            ? ValidationState.Success
            : ValidationState.Error;

        // Only the empty case is marked here. Every other password rule is left to
        // PasswordValidator.IsValid, which CanSignUp reads.
        if (string.IsNullOrEmpty(PasswordValidator.Value))
        {
            PasswordValidationState = ValidationState.Error;
        }
    }

    private async Task OnSignWithAppleCommandAsync()
    {
        // Through its setter this also raises IsLoading, which stops the popup from closing during
        // the sign-in.
        IsSocialMemberLoginLoading = true;

        bool result = await _solbeLioSignWithAppleService.SignInWithAppleAsync();

        IsSocialMemberLoginLoading = false;

        // On failure a toast is shown and the popup stays open so the user can try again.
        if (!result)
        {
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText));
            return;
        }

        ClosePopup();
    }

    private async Task OnFacebookLoginCommandAsync()
    {
        IsSocialMemberLoginLoading = true;

        var loginResult = await _facebookLoginService.SignInAsync(_cancellationToken);
        switch (loginResult.Status)
        {
            case NorratecFacebookActionStatus.Error:
            case NorratecFacebookActionStatus.Unauthorized:
                _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText));
                break;

            case NorratecFacebookActionStatus.Completed:
                // Uses CancellationToken.None rather than the popup's token, so cancelling that
                // token does not abort this member fetch.
                await _solbeLioMemberService.GetMemberAsync(cancellationToken: CancellationToken.None);

                ClosePopup();
                break;

            // A sign-in the user cancels shows no toast and leaves the popup open.
            case NorratecFacebookActionStatus.Canceled:
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(loginResult.Status), $"{loginResult.Status} is not supported.");
        }

        IsSocialMemberLoginLoading = false;
    }

    private async Task<ValidationState> LogInValidateMobileNumberAsync(string logInMobileNumber, CancellationToken cancellationToken)
    {
        // The regex and length checks run first, so only well-formed numbers reach the server. A
        // number too short for the country fails without any remote call.
        if (!RegexMasks.MobileNumberValidationRegex.IsMatch(logInMobileNumber) || !IsLogInMobileNumberLengthValid(logInMobileNumber))
        {
            return ValidationState.Error;
        }

        var validationResult = await _solbeLioMemberService.MobileNumberExistsAsync(logInMobileNumber, LogInSelectedCountryAssignment!.CountryId, cancellationToken);

        // Log-in treats a number with no member as an error, which LogInMobileNumberErrorText
        // shows as not found.
        return validationResult.MemberExists ? ValidationState.Success : ValidationState.Error;
    }

    private async Task<ValidationState> SignUpValidateEmailAddressAsync(string? signUpEmailAddress, CancellationToken cancellationToken)
    {
        // Null, empty or badly formed addresses fail locally without a server call.
        if (string.IsNullOrEmpty(signUpEmailAddress) || !RegexMasks.EmailValidationRegex.IsMatch(signUpEmailAddress))
        {
            return ValidationState.Error;
        }

        var validationResult = await _solbeLioMemberService.EmailExistsAsync(signUpEmailAddress, cancellationToken);

        // Checked after the await, so a cancelled check neither records a partial id nor returns a
        // state.
        cancellationToken.ThrowIfCancellationRequested();

        // Recorded whether or not a full member exists, and read later when the new member is
        // built.
        _emailAddressPartialMemberId = validationResult.PartialMemberId;

        if (validationResult.MemberExists)
        {
            _signUpEmailAddressExists = true;
            return ValidationState.Error;
        }

        return ValidationState.Success;
    }

    private bool IsLogInMobileNumberLengthValid(string? logInMobileNumber)
    {
        // The bounds are inclusive, and with no selected country the check always fails. Example:
        // with a minimum of 9 and a maximum of 10, lengths 9 and 10 pass while 8 and 11 fail.
        return LogInSelectedCountryAssignment is not null
               && !string.IsNullOrWhiteSpace(logInMobileNumber)
               && logInMobileNumber.Length >= LogInSelectedCountryAssignment.MobilePhoneMinLength
               && logInMobileNumber.Length <= LogInSelectedCountryAssignment.MobilePhoneMaxLength;
    }

    private bool ValidateCanSignUp()
    {
        // Every one of the seven terms must hold. The names, birthday, mobile number and password
        // are judged by their validators, the email by its remote-check state, and the terms
        // checkbox directly.
        return SignUpFirstNameValidator.IsValid
               && SignUpLastNameValidator.IsValid
               && SignUpBirthdayValidator.IsValid
               && MobileNumberValidator.IsValid
               && SignUpEmailValidationState == ValidationState.Success
               && PasswordValidator.IsValid
               && TermsAccepted;
    }

    private void Dispose(bool disposing)
    {
        // Repeated calls return early, so the shared container is disposed only once.
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            // Disposes every subscription and all five validators in one step.
            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
    }
}
