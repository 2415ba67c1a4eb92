/*
 * Drives a popup with a log-in tab and a sign-up tab, turning user input into validation states,
 * enabled flags and calls to the log-in, sign-up and member services. The constructor builds
 * validators and commands and then wires Rx pipelines that throttle typing, check numbers and
 * e-mail addresses against the member service, and raise CanLogin and CanSignUp. Subscriptions and
 * validators all go into one CompositeDisposable, which Dispose releases. InitializeAsync supplies
 * the starting tab and the Facebook availability. IsLoading is shared by every command and blocks
 * closing while a request runs.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Collections.Concurrent;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;
using NORRATEC.Interfaces.Models.Analytics;
using NORRATEC.Mvvm.Interfaces;
using System.Threading.Tasks;
using ApiService.DTO.LoyaltyApp;
using NORRATEC.Extensions.Interfaces;
using System;
using System.Reactive.Disposables;
using System.Threading;
using System.Reactive.Linq;
using ReactiveUI;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.BaseObjects;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.CoreModule.Validators;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.ProfileModule.NavigationModels;

namespace SolbeLio.ProfileModule.ViewModels
{
    public sealed partial class LogInSignUpViewModel : SolbeLioPopupViewModelBase, IDisposable, IInitializeWith<LogInSignUpNavigationModel>
    {
        #region Settings
        /// <summary>
        /// Read from the Apple sign-in service on every access; nothing in this class raises a
        /// change notification for it.
        /// </summary>
        public bool IsSignWithAppleAvailable => _solbeLioSignWithAppleService.IsSignWithAppleAvailable;
        #endregion

        #region LogIn Tab
        /// <summary>
        /// True only when the server lookup marked the number Success and a password is present;
        /// LogInCommand uses it as its can-execute condition.
        /// </summary>
        public bool CanLogin
        {
            get { return LogInMobileNumberValidationState == ValidationState.Success && !string.IsNullOrEmpty(LogInPassword); }
        }

        /// <summary>
        /// Shared busy flag set by the log-in, create-account and social sign-in flows;
        /// OnClosePopupCommand refuses to close while it is true.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            private set
            {
                SetProperty(ref _isLoading, value);
            }
        }

        public bool IsFacebookLoginAvailable
        {
            get => _isFacebookLoginAvailable;
            private set => SetProperty(ref _isFacebookLoginAvailable, value);
        }

        /// <summary>
        /// Picks between two messages: a number outside the selected country's length range, or
        /// with no country selected, gets the incomplete text, otherwise the number is reported as
        /// not found. Example with limits 9 to 12: "12345" has length 5 and yields the incomplete
        /// text.
        /// </summary>
        public string LogInMobileNumberErrorText
        {
            get
            {
                if (!IsLogInMobileNumberLengthValid(LogInMobileNumber))
                {
                    return TextResources.NotCompleteMobileNumberValidationErrorText;
                }

                return TextResources.LogInMobileNumberNotFoundErrorText;
            }
        }

        /// <summary>
        /// Every set is mirrored into IsLoading, so a running Apple or Facebook sign-in also blocks
        /// closing the popup.
        /// </summary>
        public bool IsSocialMemberLoginLoading
        {
            get => _isSocialMemberLoginLoading;
            private set
            {
                SetProperty(ref _isSocialMemberLoginLoading, value, () =>
                {
                    IsLoading = value;
                });
            }
        }

        public string LogInMobileNumber
        {
            get => _logInMobileNumber;
            set => SetProperty(ref _logInMobileNumber, value);
        }

        public LoyaltyAppCountryAssignmentModel LogInSelectedCountryAssignment
        {
            get => _logInSelectedCountryAssignment;
            set => SetProperty(ref _logInSelectedCountryAssignment, value);
        }

        /// <summary>
        /// CanLogin is refreshed on every change, but the error text is re-raised only when the
        /// state becomes Error.
        /// </summary>
        public ValidationState LogInMobileNumberValidationState
        {
            get => _logInMobileNumberValidationState;
            private set
            {
                SetProperty(ref _logInMobileNumberValidationState, value, () =>
                {
                    OnPropertyChanged(nameof(CanLogin));
                    if (value == ValidationState.Error)
                    {
                        OnPropertyChanged(nameof(LogInMobileNumberErrorText));
                    }
                });
            }
        }

        /// <summary>
        /// Editing the password clears an Error left by a failed log-in and refreshes CanLogin.
        /// </summary>
        public string LogInPassword
        {
            get => _logInPassword;
            set
            {
                SetProperty(ref _logInPassword, value, () =>
                {
                    OnPropertyChanged(nameof(CanLogin));

                    LogInPasswordValidationState = ValidationState.NotValidated;
                });
            }
        }

        public ValidationState LogInPasswordValidationState
        {
            get => _logInPasswordValidationState;
            private set
            {
                SetProperty(ref _logInPasswordValidationState, value);
            }
        }
        #endregion

        #region SignUp Tab
        /// <summary>
        /// Empty input gives the mandatory text; otherwise the existence flag decides.
        /// SignUpValidateEmailAddressAsync sets that flag only when a member already has the
        /// address, so a malformed address gets the not-valid text. Every edit clears the flag
        /// again.
        /// </summary>
        public string SignUpEmailAddressErrorText
        {
            get
            {
                if (SignUpEmailAddress.IsNullOrEmpty())
                {
                    return TextResources.MandatoryFieldErrorText;
                }

                if (!_signUpEmailAddressExists)
                {
                    return TextResources.SignUpEmailNotValidErrorText;
                }

                return TextResources.SignUpEmailExistErrorText;
            }
        }

        /// <summary>
        /// These four state setters re-raise CanSignUp because it is computed and has no
        /// notification of its own.
        /// </summary>
        public ValidationState SignUpFirstNameValidationState
        {
            get => _signUpFirstNameValidationState;
            private set
            {
                SetProperty(ref _signUpFirstNameValidationState, value, () => OnPropertyChanged(nameof(CanSignUp)));
            }
        }

        public ValidationState SignUpLastNameValidationState
        {
            get => _signUpLastNameValidationState;
            private set
            {
                SetProperty(ref _signUpLastNameValidationState, value, () => OnPropertyChanged(nameof(CanSignUp)));
            }
        }
        /// <summary>
        /// Public setter, so ResetSignUp and ValidateOnButtonPressed can set it directly.
        /// </summary>
        public ValidationState PasswordValidationState
        {
            get => _passwordValidationState;
            set
            {
                SetProperty(ref _passwordValidationState, value, () => OnPropertyChanged(nameof(CanSignUp)));
            }
        }

        public ValidationState SignUpBirthdayValidationState
        {
            get => _signUpBirthdayValidationState;
            set
            {
                SetProperty(ref _signUpBirthdayValidationState, value, () => OnPropertyChanged(nameof(CanSignUp)));
            }
        }

        public string SignUpEmailAddress
        {
            get => _signUpEmailAddress;
            set => SetProperty(ref _signUpEmailAddress, value);
        }

        /// <summary>
        /// Written by the e-mail pipeline; the error text is re-raised only when the state becomes
        /// Error.
        /// </summary>
        public ValidationState SignUpEmailValidationState
        {
            get => _signUpEmailValidationState;
            private set
            {
                SetProperty(ref _signUpEmailValidationState, value, () =>
                {
                    OnPropertyChanged(nameof(CanSignUp));
                    if (value == ValidationState.Error)
                    {
                        OnPropertyChanged(nameof(SignUpEmailAddressErrorText));
                    }
                });
            }
        }

        public bool IsMarketingAllowed
        {
            get => _isMarketingAllowed;

            set => SetProperty(ref _isMarketingAllowed, value);
        }

        /// <summary>
        /// Computed on every read through ValidateCanSignUp, so each input that affects it must
        /// raise OnPropertyChanged(nameof(CanSignUp)) explicitly.
        /// </summary>
        public bool CanSignUp
        {
            get { return ValidateCanSignUp(); }
        }

        public bool IsTermsOfUseCheckboxInvalid
        {
            get => _isTermsOfUseCheckboxInvalid;
            private set => SetProperty(ref _isTermsOfUseCheckboxInvalid, value);
        }

        /// <summary>
        /// Any assignment, even to false, clears the terms highlight, so ResetSignUp also removes a
        /// red checkbox. CanSignUp is raised on every assignment.
        /// </summary>
        public bool TermsAccepted
        {
            get => _termsAccepted;
            set
            {
                SetProperty(ref _termsAccepted, value);
                IsTermsOfUseCheckboxInvalid = false;
                OnPropertyChanged(nameof(CanSignUp));
            }
        }
        #endregion

        /// <summary>
        /// The order matters: validators and the country list must exist before
        /// SubscribeToObservables attaches pipelines to them.
        /// </summary>
        public LogInSignUpViewModel(
            IAppNavigationService navigationService,
            IPopupService popupService,
            ISolbeLioMemberService solbeLioMemberService,
            ISolbeLioLogInService solbeLioLogInService,
            ISolbeLioSignUpService solbeLioSignUpService,
            MobileNumberValidator mobileNumberValidator,
            PasswordValidator passwordValidator,
            INotificationToasterManager notificationToasterManager,
            AsyncHelper asyncHelper,
            ISolbeLioSignWithAppleService solbeLioSignWithAppleService,
            ISolbeLioInstanceSettings instanceSettings,
            ISolbeLioAppSettingsService solbeLioAppSettingsService,
            IExternalBrowserService externalBrowserService,
            IFacebookLoginService facebookLoginService,
            INorratecAnalyticsService norratecAnalyticsService) :
            base(navigationService, popupService)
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
            _norratecAnalyticsService = norratecAnalyticsService;
            // The injected mobile and password validators are stored and later added to
            // _disposable, so this view model disposes them.
            MobileNumberValidator = mobileNumberValidator;
            PasswordValidator = passwordValidator;
            _disposable = new CompositeDisposable();
            IsBirthdayRequired = instanceSettings.IsBirthdayRequired;
            SignUpFirstNameValidator = new NameSurnameValidator();
            SignUpLastNameValidator = new NameSurnameValidator();
            // Built from the instance's required flag and minimum age, then validated at once so
            // IsValid already reflects the empty value before any input.
            SignUpBirthdayValidator = new BirthdayValidator(IsBirthdayRequired, instanceSettings.MinimumMemberAge);
            SignUpBirthdayValidator.Validate();
            _disposable.Add(SignUpFirstNameValidator);
            _disposable.Add(SignUpLastNameValidator);
            _disposable.Add(SignUpBirthdayValidator);
            _disposable.Add(mobileNumberValidator);
            _disposable.Add(passwordValidator);
            // Starts empty and is filled by the app settings subscription.
            CountryAssignments = new ConcurrentObservableList<LoyaltyAppCountryAssignmentModel>();
            ForgotPasswordCommand = new AsyncRelayCommand(OnForgotPasswordCommandAsync);
            // CanLogin gates this command.
            LogInCommand = new AsyncRelayCommand(OnLogInCommandAsync, () => CanLogin);
            CreateAccountCommand = new AsyncRelayCommand(OnCreateAccountCommandAsync);
            OpenExternalLinkCommand = new AsyncRelayCommand<string>(OnOpenExternalLinkCommandAsync);
            FacebookLoginCommand = new AsyncRelayCommand(OnFacebookLoginCommandAsync);
            SignWithAppleCommand = new AsyncRelayCommand(OnSignWithAppleCommandAsync);
            ClearSignupBirthdayCommand = new RelayCommand(OnClearSignupBirthdayCommand);
            // Runs last because the pipelines read the validators, the country list and the
            // current property values.
            SubscribeToObservables();
        }

        /// <summary>
        /// Sets the starting tab, then waits for the Facebook availability check before the flag is
        /// set.
        /// </summary>
        public async Task InitializeAsync(LogInSignUpNavigationModel navigationData)
        {
            InitialTab = navigationData.InitialTab;
            IsFacebookLoginAvailable = await _facebookLoginService.CanSignInAsync(_cancellationToken);
            await Task.CompletedTask; 
        }

        /// <summary>
        /// Clearing the number resets its state to NotValidated through the pipeline, but the empty
        /// value is filtered out, so no lookup is made.
        /// </summary>
        public void ResetLogIn()
        {
            LogInMobileNumber = string.Empty;
            LogInPassword = string.Empty;
        }

        /// <summary>
        /// Values are reset to null rather than "" so the name and e-mail pipelines filter them out
        /// and leave their states at NotValidated instead of showing errors.
        /// </summary>
        public void ResetSignUp()
        {
            SignUpFirstNameValidator.Value = null;
            SignUpLastNameValidator.Value = null;
            SignUpEmailAddress = null;
            PasswordValidator.Value = null;
            PasswordValidationState = ValidationState.NotValidated;
            MobileNumberValidator.Reset();
            IsMarketingAllowed = false;
            TermsAccepted = false;
            SignUpBirthdayValidator.Value = null;
            SignUpBirthdayValidationState = ValidationState.NotValidated;
        }

        /// <summary>
        /// Ignored while a request runs. The abandoned event is logged only when some sign-up input
        /// was changed while the popup was open.
        /// </summary>
        protected override void OnClosePopupCommand()
        {
            if (IsLoading)
                return;

            if (_anySignUpEntryModified)
            {
                _norratecAnalyticsService.LogEvent(new SignUpAbandonedNorratecAnalyticsEvent());
            }

            base.OnClosePopupCommand();
        }

        private async Task OnOpenExternalLinkCommandAsync(string url)
        {
            await _externalBrowserService.OpenAsync(url);
        }

        /// <summary>
        /// Every subscription here is added to _disposable, so Dispose tears all of them down
        /// together.
        /// </summary>
        private void SubscribeToObservables()
        {
            // Null settings are skipped, and each emission replaces the whole country list.
            _solbeLioAppSettingsService.GetAppSettings(_cancellationToken)
                .Where(appSettings => appSettings != null)
                .Subscribe(appSettings =>
                {
                    CountryAssignments.ReplaceWith(appSettings.CountryAssignments);
                })
                .DisposeWith(_disposable);

            // The reset to NotValidated sits before the filter and the throttle, so any edit,
            // including clearing, drops a stale result at once. The lookup runs only after 500 ms
            // without further typing; typing "0791234567" with gaps under 500 ms causes one check
            // for the final value.
            this.WhenAnyValue(x => x.LogInMobileNumber)
                .DistinctUntilChanged()
                .Do(_ => LogInMobileNumberValidationState = ValidationState.NotValidated)
                .Where(logInMobileNumber => !string.IsNullOrWhiteSpace(logInMobileNumber))
                .Throttle(TimeSpan.FromMilliseconds(500))
                .Do(_ => LogInMobileNumberValidationState = ValidationState.Validating)
                .SelectTask((logInMobileNumber, cancellationToken) => LogInValidateMobileNumberAsync(logInMobileNumber, cancellationToken), _cancellationToken)
                .Subscribe(validationState => LogInMobileNumberValidationState = validationState)
                .DisposeWith(_disposable);

            // A country change re-checks the current number with no throttle, because the length
            // limits and the lookup depend on the country. The emitted country is ignored and
            // LogInMobileNumber is read instead. A whitespace-only number passes this filter but
            // fails the length check and becomes Error.
            this.WhenAnyValue(x => x.LogInSelectedCountryAssignment)
                .DistinctUntilChanged()
                .Select(x => LogInMobileNumber)
                .Where(logInMobileNumber => !string.IsNullOrEmpty(logInMobileNumber))
                .Do(_ => LogInMobileNumberValidationState = ValidationState.Validating)
                .SelectTask((logInMobileNumber, cancellationToken) => LogInValidateMobileNumberAsync(logInMobileNumber, cancellationToken), _cancellationToken)
                .Subscribe(validationState => LogInMobileNumberValidationState = validationState)
                .DisposeWith(_disposable);

            // Each birthday change is validated at once, without a throttle; a null value is valid
            // or invalid according to the required flag given to the validator.
            SignUpBirthdayValidator.GetPropertyChangedObservable(nameof(SignUpBirthdayValidator.Value))
                .DistinctUntilChanged()
                .Subscribe(_ =>
                {
                    SignUpBirthdayValidator.Validate();

                    SignUpBirthdayValidationState = SignUpBirthdayValidator.IsValid ? ValidationState.Success : ValidationState.Error;
                })
                .DisposeWith(_disposable);

            // The mobile validator tracks its own validated state; this only forwards changes to
            // CanSignUp.
            MobileNumberValidator.IsMobileNumberValidatedChanged.Subscribe(_ => OnPropertyChanged(nameof(CanSignUp)))
                .DisposeWith(_disposable);

            // A change to any of these six sign-up inputs marks the form as modified for the
            // abandoned event. Nothing in this class sets the flag back to false.
            MobileNumberValidator.GetPropertyChangedObservable(nameof(MobileNumberValidator.MobileNumber))
                .Merge(PasswordValidator.GetPropertyChangedObservable(nameof(PasswordValidator.Value)))
                .Merge(this.GetPropertyChangedObservable(nameof(SignUpEmailAddress)))
                .Merge(SignUpFirstNameValidator.GetPropertyChangedObservable(nameof(SignUpFirstNameValidator.Value)))
                .Merge(SignUpLastNameValidator.GetPropertyChangedObservable(nameof(SignUpLastNameValidator.Value)))
                .Merge(SignUpBirthdayValidator.GetPropertyChangedObservable(nameof(SignUpBirthdayValidator.Value)))
                .Subscribe(_ =>
                {
                    _anySignUpEntryModified = true;
                })
                .DisposeWith(_disposable);

            // The reset comes before the throttle, so a stale exists flag or partial member id
            // from an earlier address cannot be used. Null is filtered after the throttle, but ""
            // passes and SignUpValidateEmailAddressAsync turns it into Error. Example: pressing
            // create with an untouched field changes null to "", and 500 ms later the state is
            // Error with the mandatory text.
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
                .SelectTask((signUpEmailAddress, cancellationToken) => SignUpValidateEmailAddressAsync(signUpEmailAddress, cancellationToken), _cancellationToken)
                .Subscribe(validationState => SignUpEmailValidationState = validationState)
                .DisposeWith(_disposable);

            PasswordValidator.IsValidChanged
                .Subscribe(_ => OnPropertyChanged(nameof(CanSignUp)))
                .DisposeWith(_disposable);

            // After the throttle the state comes from the validator's current IsValid; this
            // pipeline does not call Validate itself. A null value, as set by ResetSignUp, leaves
            // the state at NotValidated.
            SignUpFirstNameValidator.WhenAnyValue(x => x.Value)
                .DistinctUntilChanged()
                .Do(_ => SignUpFirstNameValidationState = ValidationState.NotValidated)
                .Throttle(TimeSpan.FromMilliseconds(500))
                .Where(value => value != null)
                .Do(_ => SignUpFirstNameValidationState = SignUpFirstNameValidator.IsValid
                    ? ValidationState.Success
                    : ValidationState.Error)
                .Subscribe()
                .DisposeWith(_disposable);

            // Same flow as the first-name pipeline, applied to the last-name validator.
            SignUpLastNameValidator.WhenAnyValue(x => x.Value)
                .DistinctUntilChanged()
                .Do(_ => SignUpLastNameValidationState = ValidationState.NotValidated)
                .Throttle(TimeSpan.FromMilliseconds(500))
                .Where(value => value != null)
                .Do(_ => SignUpLastNameValidationState = SignUpLastNameValidator.IsValid
                    ? ValidationState.Success
                    : ValidationState.Error)
                .Subscribe()
                .DisposeWith(_disposable);
        }

        /// <summary>
        /// If a birthday was set, clearing it triggers the birthday subscription, which
        /// re-validates and replaces NotValidated with Success or Error depending on whether a
        /// birthday is required.
        /// </summary>
        private void OnClearSignupBirthdayCommand()
        {
            SignUpBirthdayValidationState = ValidationState.NotValidated;
            SignUpBirthdayValidator.Value = null;
        }

        /// <summary>
        /// IsLoading is cleared before the result is checked, so both outcomes release the busy
        /// state. The country assignment is dereferenced here; a Success state is only reached
        /// after the length check, which fails when no country is selected.
        /// </summary>
        private async Task OnLogInCommandAsync()
        {
            IsLoading = true;
            bool logInResult = await _solbeLioLogInService
                .LogInAsync(LogInMobileNumber, LogInSelectedCountryAssignment.CountryId, LogInPassword, _cancellationToken);
            IsLoading = false;

            // A failed log-in is shown on the password field, and the password setter clears it on
            // the next edit.
            if (!logInResult)
            {
                LogInPasswordValidationState = ValidationState.Error;
                return;
            }

            // The member is fetched before closing so the email flag can be checked. Home
            // navigation happens only when the member's email is not validated.
            var member = await _solbeLioMemberService.GetMemberAsync(_cancellationToken, false);

            ClosePopup();

            if (!member.IsEmailValidated)
            {
                await _navigationService.NavigateToAsync<HomeViewModel>();
            }
        }

        private async Task OnForgotPasswordCommandAsync()
        {
            await _popupService.ShowPopupAsync<ForgotPasswordViewModel>();
        }

        /// <summary>
        /// IsLoading is set first so the popup cannot close during validation or registration.
        /// </summary>
        private async Task OnCreateAccountCommandAsync()
        {
            IsLoading = true;

            ValidateOnButtonPressed();
            // Read right after ValidateOnButtonPressed. The e-mail part still reflects the last
            // finished server check, because the e-mail pipeline updates asynchronously.
            if (!CanSignUp)
            {
                IsLoading = false;
                return;
            }

            // The partial member id from the mobile validator takes precedence; the one recorded
            // by the e-mail check is used only when it is null.
            var newMember = new NewSolbeLioMember(
                SignUpFirstNameValidator.Value,
                SignUpLastNameValidator.Value, 
                SignUpBirthdayValidator.Value, 
                MobileNumberValidator.MobileNumber,
                MobileNumberValidator.SelectedCountryAssignment.CountryId,
                SignUpEmailAddress,
                PasswordValidator.Value,
                IsMarketingAllowed,
                MobileNumberValidator.MobileNumberPartialMemberId ?? _emailAddressPartialMemberId,
                MobileNumberValidator.VerificationCode);

            bool registerResult = await _solbeLioSignUpService.RegisterMemberAsync(newMember, _cancellationToken);
            IsLoading = false;

            // The toast is started without awaiting it, and the popup stays open with its inputs
            // intact.
            if (!registerResult)
            {
                _asyncHelper.FireTaskAndForget(() => _notificationToasterManager
                    .ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText));
                return;
            }

            // The popup is closed before the success popup opens; SignUpEmailAddress still holds
            // the address passed to it.
            ClosePopup();

            await _popupService.ShowPopupAsync<RegistrationSuccessfulViewModel, RegistrationSuccessfulNavigationModel>(
                new RegistrationSuccessfulNavigationModel(SignUpEmailAddress));
        }

        /// <summary>
        /// Replacing untouched nulls with "" lets the null-filtering pipelines run, so empty
        /// mandatory fields show errors. Validate updates the name validators' IsValid at once for
        /// the following CanSignUp read, while their displayed states follow after the 500 ms
        /// throttle.
        /// </summary>
        private void ValidateOnButtonPressed()
        {
            if (!TermsAccepted)
            {
                IsTermsOfUseCheckboxInvalid = true;
            }

            SignUpFirstNameValidator.Value ??= "";
            SignUpLastNameValidator.Value ??= "";
            MobileNumberValidator.MobileNumber ??= "";
            PasswordValidator.Value ??= "";
            SignUpEmailAddress ??= "";

            SignUpFirstNameValidator.Validate();
            SignUpLastNameValidator.Validate();

            // Set directly from IsValid; the validator was already validated in the constructor
            // and on each value change.
            SignUpBirthdayValidationState = SignUpBirthdayValidator.IsValid ? ValidationState.Success : ValidationState.Error;

            // An empty password is marked Error here because nothing else on this path sets
            // PasswordValidationState.
            if (string.IsNullOrEmpty(PasswordValidator.Value))
            {
                PasswordValidationState = ValidationState.Error;
            }
        }

        /// <summary>
        /// The Apple call takes no cancellation token. Failure shows a toast and keeps the popup
        /// open.
        /// </summary>
        private async Task OnSignWithAppleCommandAsync()
        {
            IsSocialMemberLoginLoading = true;

            var loginResult = await _solbeLioSignWithAppleService.SignInWithAppleAsync();

            IsSocialMemberLoginLoading = false;
            if (!loginResult)
            {
                _asyncHelper.FireTaskAndForget(() => _notificationToasterManager
                    .ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText));
                return;
            }
            ClosePopup();
        }

        /// <summary>
        /// Cancelled closes nothing and shows nothing. Success fetches the member with
        /// CancellationToken.None, so that fetch is not tied to this view model's token. Any other
        /// status throws.
        /// </summary>
        private async Task OnFacebookLoginCommandAsync()
        {
            IsSocialMemberLoginLoading = true;

            var loginResult = await _facebookLoginService.SignInAsync(_cancellationToken);

            switch (loginResult.Status)
            {
                case NorratecFacebookActionStatus.GenericError:
                case NorratecFacebookActionStatus.NotSupported:
                    _asyncHelper.FireTaskAndForget(() => _notificationToasterManager
                        .ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText));
                    break;
                case NorratecFacebookActionStatus.Success:
                    await _solbeLioMemberService.GetMemberAsync(CancellationToken.None, false);
                    ClosePopup();
                    break;
                case NorratecFacebookActionStatus.Cancelled:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(loginResult.Status), $"{loginResult.Status} is not supported.");
            }

            IsSocialMemberLoginLoading = false;
        }

        /// <summary>
        /// Both the format regex and the country's length range must pass before the server is
        /// asked; the server's MemberExists then decides Success or Error.
        /// </summary>
        private async Task<ValidationState> LogInValidateMobileNumberAsync(string logInMobileNumber, CancellationToken cancellationToken)
        {
            if (RegexMasks.MobileNumberValidationRegex.IsMatch(logInMobileNumber) && IsLogInMobileNumberLengthValid(logInMobileNumber))
            {
                var validationResult = await _solbeLioMemberService.MobileNumberExistsAsync(logInMobileNumber, LogInSelectedCountryAssignment.CountryId, cancellationToken);
                return validationResult.MemberExists ? ValidationState.Success : ValidationState.Error;
            }

            return ValidationState.Error;
        }

        /// <summary>
        /// Null, empty or malformed addresses fail without a server call.
        /// </summary>
        private async Task<ValidationState> SignUpValidateEmailAddressAsync(string signUpEmailAddress, CancellationToken cancellationToken)
        {
            if (string.IsNullOrEmpty(signUpEmailAddress) || !RegexMasks.EmailValidationRegex.IsMatch(signUpEmailAddress))
            {
                return ValidationState.Error;
            }

            var validationResult = await _solbeLioMemberService.EmailExistsAsync(signUpEmailAddress, cancellationToken);
            // Thrown after the await so a result for an address that has since changed cannot
            // overwrite the partial member id or the exists flag.
            cancellationToken.ThrowIfCancellationRequested();
            // Stored whatever the lookup returns and used later by OnCreateAccountCommandAsync
            // when the mobile validator has no partial id.
            _emailAddressPartialMemberId = validationResult.PartialMemberId;

            if (validationResult.MemberExists)
            {
                _signUpEmailAddressExists = true;
                return ValidationState.Error;
            }

            return ValidationState.Success;
        }

        /// <summary>
        /// Both bounds are inclusive. Example with limits 10 to 13: 10 and 13 characters pass, 9
        /// and 14 fail.
        /// </summary>
        private bool IsLogInMobileNumberLengthValid(string logInMobileNumber)
        {
            if (LogInSelectedCountryAssignment is null)
                return false;

            return !string.IsNullOrWhiteSpace(logInMobileNumber) &&
                    logInMobileNumber.Length >= LogInSelectedCountryAssignment.MobilePhoneMinLength &&
                    logInMobileNumber.Length <= LogInSelectedCountryAssignment.MobilePhoneMaxLength;
        }

        /// <summary>
        /// The e-mail part uses the server-backed state, while the other fields use their
        /// validators' IsValid; accepting the terms is also required.
        /// </summary>
        private bool ValidateCanSignUp()
        {
            return SignUpFirstNameValidator.IsValid
                && SignUpLastNameValidator.IsValid
                && SignUpBirthdayValidator.IsValid
                && MobileNumberValidator.IsValid
                && SignUpEmailValidationState == ValidationState.Success
                && PasswordValidator.IsValid
                && TermsAccepted;
        }

        /// <summary>
        /// Can be called more than once; after the first call it returns at once. With disposing
        /// set it releases every subscription and the five validators held in _disposable.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_isDisposed) return;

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
}
