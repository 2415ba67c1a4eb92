/*
 * Drives a mobile-number sign-up step: it loads country assignments from app settings, rechecks
 * the number whenever MobileNumber or SelectedCountryAssignment changes, sends or resends a
 * verification code on command, and verifies the typed code once it has VerificationCodeLength
 * characters. Each edit first resets the dependent flags at once, then a 500 ms throttle lets the
 * value settle before the asynchronous check runs. IsValid becomes true only when the verification
 * code is confirmed, and each value IsValid takes through its setter is pushed to
 * IsMobileNumberValidatedChanged. Init should run after CountryAssignments is filled, or Reset's
 * default-country lookup finds nothing and sets null.
 */
using System;
using System.Linq;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using ApiService.DTO.LoyaltyApp;
using CommunityToolkit.Mvvm.Input;
using ReactiveUI;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Toolbox;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;

namespace SolbeLio.CoreModule.Validators
{
    public sealed class MobileNumberValidator : MITAREL.Agnostics.BaseObjects.NotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Holds every subscription made in SubscribeToObservables, so one Dispose call ends all of
        /// them.
        /// </summary>
        private readonly CompositeDisposable _disposable;
        private readonly ISolbeLioMemberService _solbeLioMemberService;
        private readonly ISolbeLioSignUpService _solbeLioSignUpService;
        private readonly ISolbeLioAppSettingsService _solbeLioAppSettingsService;
        /// <summary>
        /// A single token shared by the settings fetch, both SelectTask pipelines and the send and
        /// resend calls.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly Subject<bool> _isMobileNumberValidatedChangedSubject;

        private bool _isDisposed;
        /// <summary>
        /// Set by ValidateMobileNumberAsync and read by MobileNumberErrorText to choose between the
        /// "exists" and "not valid" messages.
        /// </summary>
        private bool _mobileNumberExists;
        /// <summary>
        /// Baseline number from Init; the validation pipeline makes no server call while the number
        /// and the country still equal their baselines.
        /// </summary>
        private string _defaultMobileNumberValue;
        private bool _isValid;
        private string _mobileNumber;
        private LoyaltyAppCountryAssignmentModel _selectedCountryAssignment;
        private LoyaltyAppCountryAssignmentModel _defaultCountryAssignment;
        private ValidationState _mobileNumberValidationState;
        private bool _isMobileNumberValid;
        private bool _mobileNumberVerificationCodeSending;
        private bool _mobileNumberVerificationCodeSent;
        private bool _isMobileNumberVerificationCodeResending;
        private string _verificationCode;
        private bool _isVerificationCodeVerifying;
        private ValidationState _verificationCodeValidationState;
        /// <summary>
        /// Starts at -1 instead of null, so before Init a null selected country does not count as
        /// matching the default in the validation filter, because null != -1.
        /// </summary>
        private long? _defaultCountryIdValue = -1;

        public MobileNumberValidator(ISolbeLioMemberService solbeLioMemberService, ISolbeLioSignUpService solbeLioSignUpService, ISolbeLioAppSettingsService solbeLioAppSettingsService)
        {
            _disposable = new CompositeDisposable();
            _solbeLioMemberService = solbeLioMemberService;
            _solbeLioSignUpService = solbeLioSignUpService;
            _solbeLioAppSettingsService = solbeLioAppSettingsService;
            _cancellationTokenSource = new CancellationTokenSource();
            _isMobileNumberValidatedChangedSubject = new Subject<bool>();
            CountryAssignments = [];
            VerificationCodeLength = 4;

            SendMobileNumberVerificationCodeCommand = new AsyncRelayCommand(OnSendMobileNumberVerificationCodeAsync);
            ResendMobileNumberVerificationCodeCommand = new AsyncRelayCommand(OnResendMobileNumberVerificationCodeAsync);

            SubscribeToObservables();
        }

        /// <summary>
        /// Receives IsValid values through the callback that the IsValid setter passes to
        /// SetProperty.
        /// </summary>
        public IObservable<bool> IsMobileNumberValidatedChanged => _isMobileNumberValidatedChangedSubject;

        public int VerificationCodeLength { get; }

        public ConcurrentObservableList<LoyaltyAppCountryAssignmentModel> CountryAssignments { get; }

        /// <summary>
        /// Follows only VerificationCodeValidationState; a valid number alone never makes this
        /// true.
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
            private set { SetProperty(ref _isValid, value, () => _isMobileNumberValidatedChangedSubject.OnNext(value)); }
        }

        /// <summary>
        /// A null or empty number gives the mandatory-field text; otherwise _mobileNumberExists
        /// picks the text, so the result depends on the last ValidateMobileNumberAsync run.
        /// </summary>
        public string MobileNumberErrorText
        {
            get
            {
                if (MobileNumber.IsNullOrEmpty())
                {
                    return SolbeLio.CoreModule.Resources.TextResources.MandatoryFieldErrorText;
                }

                return _mobileNumberExists
                    ? SolbeLio.CoreModule.Resources.TextResources.SignUpMobileNumberExistErrorText
                    : SolbeLio.CoreModule.Resources.TextResources.SignUpMobileNumberNotValidErrorText;
            }
        }

        /// <summary>
        /// Copied from the existence-check response and kept until the next successful server
        /// check; Reset does not clear it.
        /// </summary>
        public long? MobileNumberPartialMemberId { get; private set; }

        public string MobileNumber
        {
            get { return _mobileNumber; }
            set { SetProperty(ref _mobileNumber, value); }
        }

        public LoyaltyAppCountryAssignmentModel SelectedCountryAssignment
        {
            get { return _selectedCountryAssignment; }
            set { SetProperty(ref _selectedCountryAssignment, value); }
        }

        public LoyaltyAppCountryAssignmentModel DefaultCountryAssignment
        {
            get { return _defaultCountryAssignment; }
            set { SetProperty(ref _defaultCountryAssignment, value); }
        }
        
        public ValidationState MobileNumberValidationState
        {
            get { return _mobileNumberValidationState; }
            private set
            {
                // The error text is computed from other fields, so bindings are told to re-read it
                // only when the state turns to Error.
                SetProperty(ref _mobileNumberValidationState, value, () =>
                {
                    if (value == ValidationState.Error)
                    {
                        OnPropertyChanged(nameof(MobileNumberErrorText));
                    }
                });
            }
        }

        public bool IsMobileNumberValid
        {
            get { return _isMobileNumberValid; }
            private set { SetProperty(ref _isMobileNumberValid, value); }
        }

        public ICommand SendMobileNumberVerificationCodeCommand { get; }

        public bool MobileNumberVerificationCodeSending
        {
            get { return _mobileNumberVerificationCodeSending; }
            private set { SetProperty(ref _mobileNumberVerificationCodeSending, value); }
        }

        public bool MobileNumberVerificationCodeSent
        {
            get { return _mobileNumberVerificationCodeSent; }
            private set { SetProperty(ref _mobileNumberVerificationCodeSent, value); }
        }

        public ICommand ResendMobileNumberVerificationCodeCommand { get; }

        public bool IsMobileNumberVerificationCodeResending
        {
            get { return _isMobileNumberVerificationCodeResending; }
            private set { SetProperty(ref _isMobileNumberVerificationCodeResending, value); }
        }

        public string VerificationCode
        {
            get { return _verificationCode; }
            set { SetProperty(ref _verificationCode, value); }
        }

        public bool IsVerificationCodeVerifying
        {
            get { return _isVerificationCodeVerifying; }
            private set { SetProperty(ref _isVerificationCodeVerifying, value); }
        }

        public ValidationState VerificationCodeValidationState
        {
            get { return _verificationCodeValidationState; }
            private set
            {
                // Setting NotValidated or Error here also drives IsValid to false, and Success
                // drives it to true.
                SetProperty(ref _verificationCodeValidationState, value, () =>
                {
                    IsValid = value == ValidationState.Success;
                });
            }
        }

        /// <summary>
        /// The country argument is matched against CountryId, not a phone prefix.
        /// </summary>
        public void Init(string defaultMobileNumberValue = "", long? defaultCountryCodeValue = null)
        {
            _defaultMobileNumberValue = defaultMobileNumberValue;
            _defaultCountryIdValue = defaultCountryCodeValue;
            // Setting MobileNumber inside Reset also feeds the validation pipeline, which then
            // skips the server call because the number equals the new baseline, provided the
            // selected country matches the default too.
            Reset();
        }

        public void Reset()
        {
            MobileNumber = _defaultMobileNumberValue;
            // With a null default id the previous DefaultCountryAssignment is kept.
            if (_defaultCountryIdValue != null)
            {
                DefaultCountryAssignment = CountryAssignments.FirstOrDefault(countryAssignment => countryAssignment.CountryId == _defaultCountryIdValue);
            }

            // Emptying the code makes the code pipeline reset its state; the next line also sets
            // that state directly so IsValid drops at once.
            VerificationCode = string.Empty;
            VerificationCodeValidationState = ValidationState.NotValidated;
            MobileNumberVerificationCodeSending = false;
            MobileNumberVerificationCodeSent = false;
            IsMobileNumberValid = false;
        }

        private void SubscribeToObservables()
        {
            // Null settings are skipped; each non-null result replaces the whole country list.
            _solbeLioAppSettingsService.GetAppSettings(_cancellationTokenSource.Token)
                .Where(appSettings => appSettings != null)
                .Subscribe(appSettings =>
                {
                    CountryAssignments.ReplaceWith(appSettings.CountryAssignments);
                })
                .DisposeWith(_disposable);

            // Number and country changes merge into one trigger, so a change of either one re-runs
            // the same check.
            this.WhenAnyValue(x => x.MobileNumber)
                .DistinctUntilChanged()
                .Select(_ => true)
                .Merge(this.WhenAnyValue(x => x.SelectedCountryAssignment)
                .DistinctUntilChanged()
                .Select(_ => true))
                .Do(_ =>
                {
                    // Runs on every change before the throttle, so an earlier success or a
                    // sent-code flag cannot stay set while the user is still typing.
                    MobileNumberValidationState = ValidationState.NotValidated;
                    IsMobileNumberValid = false;
                    MobileNumberVerificationCodeSent = false;
                    VerificationCodeValidationState = ValidationState.NotValidated;
                })
                .Throttle(TimeSpan.FromMilliseconds(500))
                .Where(_ => MobileNumber != null && (MobileNumber != _defaultMobileNumberValue || SelectedCountryAssignment?.CountryId != _defaultCountryIdValue))
                .Do(_ => MobileNumberValidationState = ValidationState.Validating)
                .Select(_ => MobileNumber)
                .SelectTask(ValidateMobileNumberAsync, _cancellationTokenSource.Token)
                .Subscribe(validationState =>
                {
                    MobileNumberValidationState = validationState;
                    IsMobileNumberValid = MobileNumberValidationState == ValidationState.Success;
                })
                .DisposeWith(_disposable);

            // Any change of the code clears its state right away; after 500 ms of quiet only a
            // code of exactly VerificationCodeLength characters is sent, so with length 4 "123"
            // and "12345" are ignored and "1234" is verified.
            this.GetPropertyChangedObservable(nameof(VerificationCode))
                .Select(_ => VerificationCode)
                .DistinctUntilChanged()
                .Do(_ => VerificationCodeValidationState = ValidationState.NotValidated)
                .Throttle(TimeSpan.FromMilliseconds(500))
                .Where(verificationCode => verificationCode.Length == VerificationCodeLength)
                .SelectTask(OnValidateVerificationCodeAsync, _cancellationTokenSource.Token)
                .Subscribe(validationState =>
                {
                    VerificationCodeValidationState = validationState;
                    // On success the verifying flag, set in OnValidateVerificationCodeAsync, is
                    // left true.
                    if (validationState != ValidationState.Success)
                    {
                        IsVerificationCodeVerifying = false;
                    }
                })
                .DisposeWith(_disposable);
        }

        /// <summary>
        /// The sending flag is raised before the await and lowered after it, and Sent becomes true
        /// only once the service call returns; if the call throws, the flag updates after it do not
        /// run.
        /// </summary>
        private async Task OnSendMobileNumberVerificationCodeAsync()
        {
            MobileNumberVerificationCodeSent = false;
            MobileNumberVerificationCodeSending = true;
            await _solbeLioSignUpService.SendVerificationCodeAsync(MobileNumber, SelectedCountryAssignment.CountryId, _cancellationTokenSource.Token);
            MobileNumberVerificationCodeSent = true;
            MobileNumberVerificationCodeSending = false;
        }

        /// <summary>
        /// Clearing VerificationCode resets the code's validation state through the code pipeline;
        /// a missing country is sent as id 0.
        /// </summary>
        private async Task OnResendMobileNumberVerificationCodeAsync()
        {
            IsMobileNumberVerificationCodeResending = true;
            VerificationCode = string.Empty;
            await _solbeLioSignUpService.SendVerificationCodeAsync(MobileNumber, SelectedCountryAssignment?.CountryId ?? 0, _cancellationTokenSource.Token);
            IsMobileNumberVerificationCodeResending = false;
        }

        /// <summary>
        /// The regex and the country's length bounds are checked locally first; with no selected
        /// country the lifted comparisons are false, so the result is Error. Example: min 9 and max
        /// 10 reject an 8-digit number without a server call, while a 9-digit one goes to
        /// MobileNumberExistsAsync.
        /// </summary>
        private async Task<ValidationState> ValidateMobileNumberAsync(string signUpMobileNumber, CancellationToken cancellationToken)
        {
            if (RegexMasks.MobileNumberValidationRegex.IsMatch(signUpMobileNumber) && signUpMobileNumber.Length >= SelectedCountryAssignment?.MobilePhoneMinLength && signUpMobileNumber.Length <= SelectedCountryAssignment?.MobilePhoneMaxLength)
            {
                var memberValidationResult = await _solbeLioMemberService.MobileNumberExistsAsync(signUpMobileNumber, SelectedCountryAssignment?.CountryId ?? 0, cancellationToken);
                // Stops here if cancelled during the await, so a cancelled result does not
                // overwrite the member id or the exists flag.
                cancellationToken.ThrowIfCancellationRequested();
                MobileNumberPartialMemberId = memberValidationResult.PartialMemberId;
                _mobileNumberExists = memberValidationResult.MemberExists;
                // A number that already belongs to a member counts as an error for sign-up.
                return _mobileNumberExists ? ValidationState.Error : ValidationState.Success;
            }

            // A local format failure clears the flag, so the error text says "not valid" rather
            // than "exists".
            _mobileNumberExists = false;
            return ValidationState.Error;
        }

        private async Task<ValidationState> OnValidateVerificationCodeAsync(string verificationCode, CancellationToken cancellationToken)
        {
            // Set before the call; the code pipeline clears it again only when the result is not
            // Success.
            IsVerificationCodeVerifying = true;
            // Verification sends the country's PhonePrefix, while sending the code uses CountryId.
            var isCodeValid = await _solbeLioSignUpService.VerifyCodeAsync(verificationCode, MobileNumber, SelectedCountryAssignment.PhonePrefix, cancellationToken);
            return isCodeValid ? ValidationState.Success : ValidationState.Error;
        }

        #region IDisposable support
        private void Dispose(bool disposing)
        {
            // Repeated calls are no-ops once the first one has run.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                _disposable.Dispose();
                _cancellationTokenSource.Dispose();
                CountryAssignments.Clear();
                _isMobileNumberValidatedChangedSubject.Dispose();
                _defaultMobileNumberValue = null;
            }

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
