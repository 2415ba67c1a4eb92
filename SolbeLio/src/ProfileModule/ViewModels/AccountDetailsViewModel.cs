using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using ApiService.Core.Authentication.Enums;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.CoreModule.Validators;
using SolbeLio.CoreModule.Validators.Rules.StringRules;
using SolbeLio.ProfileModule.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;

namespace SolbeLio.ProfileModule.ViewModels;

/// <summary>
/// AccountDetailsViewModel
/// </summary>
public sealed class AccountDetailsViewModel : NorratecPopupViewModelBase<AccountDetailsResult> , IDisposable
{
    #region Field's for IDisposable

        /// <summary>
        /// Holds the current status of <see cref="Dispose(bool)"/>
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Holds the main <see cref="CompositeDisposable"/>
        /// </summary>
        private readonly CompositeDisposable _disposable;

    #endregion

    #region Properties

        /// <summary>
        /// <see cref="ISolbeLioMemberService"/>
        /// </summary>
        private readonly ISolbeLioMemberService _solbeLioMemberService;

        /// <summary>
        /// <see cref="SolbeLioMemberSubject"/>
        /// </summary>
        private readonly SolbeLioMemberSubject _solbeLioMemberSubject;

        /// <summary>
        /// <see cref="ISolbeLioAuthService"/>
        /// </summary>
        private readonly ISolbeLioAuthService _authService;

        /// <summary>
        /// <see cref="INotificationToasterManager"/>
        /// </summary>
        private readonly INotificationToasterManager _notificationToasterManager;

        /// <summary>
        /// <see cref="IAsyncHelper"/>
        /// </summary>
        private readonly IAsyncHelper _asyncHelper;

    #endregion
    
    #region Private Properties

        /// <summary>
        /// Cache value which holds result for Sign out
        /// </summary>
        private AccountDetailsResult _userLoggedOut;

        /// <summary>
        /// Contains the information of the current member logged in
        /// </summary>
        private SolbeLioMember _member;

        /// <summary>
        /// Indicates whether the entered email address is already used by an existing member.
        /// </summary>
        private bool _emailAddressExists;

        /// <summary>
        /// Holds the Validation rule for the first name field (must not equal to the current first name)
        /// </summary>
        private NotEqualRule _firstNameNotEqualRule;

        /// <summary>
        /// Holds the Validation rule for the last name field (must not equal to the current last name)
        /// </summary>
        private NotEqualRule _lastNameNotEqualRule;

    #endregion
    
    #region Public Properties

        /// <summary>
        /// Holds the <see cref="NameSurnameValidator"/> that validates FirstName fields
        /// </summary>
        public NameSurnameValidator FirstNameValidator { get; }

        /// <summary>
        /// Holds the <see cref="NameSurnameValidator"/> that validates LastName fields
        /// </summary>
        public NameSurnameValidator LastNameValidator { get; }
        
        /// <summary>
        /// <see cref="MobileNumberValidator"/>
        /// </summary>
        public MobileNumberValidator MobileNumberValidator { get; }
        
        /// <summary>
        /// Indicates whether the details can be updated
        /// </summary>
        public bool CanUpdateDetails => EnsureCanUpdateDetails();

        /// <summary>
        /// Used for whether the age edit field should be locked
        /// </summary>
        public bool IsBirthdayEditLocked => _member.Birthday.HasValue;

        /// <summary>
        /// Holds the role of the user type of the current logged in user
        /// </summary>
        public UserType UserType
        {
            get => _userType;
            private set => SetProperty(ref _userType, value);
        }

        /// <summary>
        /// Birthday of the current logged in user
        /// </summary>
        public DateTime? Birthday
        {
            get => _birthday;
            set => SetProperty(ref _birthday, value, () =>
            {
                // A birthday change can enable or disable the update button, so CanUpdateDetails
                // is raised with it.
                OnPropertyChanged(nameof(CanUpdateDetails));
            });
        }

        /// <summary>
        /// Email address of the current logged in user
        /// </summary>
        public string EmailAddress
        {
            get => _emailAddress;
            set => SetProperty(ref _emailAddress, value);
        }

        /// <summary>
        /// Indicates whether the UI should show loading indicator
        /// </summary>
        public bool IsLoading 
        { 
            get => _isLoading; 
            private set => SetProperty(ref _isLoading, value); 
        }
        
        /// <summary>
        /// Holds the <see cref="ValidationState"/> of the Email address
        /// </summary>
        public ValidationState EmailValidationState
        {
            get => _emailValidationState;
            private set => SetProperty(ref _emailValidationState, value, () =>
            {
                // EmailAddressErrorText is raised only for Error, because the text matters only
                // when an error is shown.
                if (value == ValidationState.Error)
                    OnPropertyChanged(nameof(EmailAddressErrorText));
                OnPropertyChanged(nameof(CanUpdateDetails));
            });
        }

        /// <summary>
        /// Holds the <see cref="ValidationState"/> of the first name field
        /// </summary>
        public ValidationState FirstNameValidationState
        {
            get => _firstNameValidationState;
            private set => SetProperty(ref _firstNameValidationState, value, () =>
            {
                // Only a change of state raises CanUpdateDetails. The value itself is compared in
                // HasAnyFieldChanged.
                OnPropertyChanged(nameof(CanUpdateDetails));
            });
        }

        /// <summary>
        /// Holds the <see cref="ValidationState"/> of the last name field
        /// </summary>
        public ValidationState LastNameValidationState
        {
            get => _lastNameValidationState;
            private set => SetProperty(ref _lastNameValidationState, value, () =>
            {
                OnPropertyChanged(nameof(CanUpdateDetails));
            });
        }

        /// <summary>
        /// Command <see cref="ICommand"/> performer of <see cref="UpdateDetailsAsync"/>
        /// <para>Method Body: <inheritdoc cref="UpdateDetailsAsync"/></para>
        /// </summary>
        public ICommand UpdateDetailsCommand { get; }

        /// <summary>
        /// <see cref="ClearBirthdayCommand"/>
        /// </summary>
        public ICommand ClearBirthdayCommand { get; }

        /// <summary>
        /// Error text for the <see cref="EmailAddress"/>, depending on whether the email address already exists
        /// </summary>
        public string EmailAddressErrorText => _emailAddressExists
            ? TextResources.SignUpEmailExistErrorText
            : TextResources.SignUpEmailNotValidErrorText;

    #endregion

    #region Private Fields

        /// <summary>
        /// Holds the email address of the current logged in user
        /// </summary>
        private string _emailAddress;

        /// <summary>
        /// Indicates whether the UI should show loading indicator
        /// </summary>
        private bool _isLoading;

        /// <summary>
        /// Holds the email address validation state
        /// </summary>
        private ValidationState _emailValidationState = ValidationState.NotValidated;

        /// <summary>
        /// Holds the first name validation state
        /// </summary>
        private ValidationState _firstNameValidationState = ValidationState.NotValidated;

        /// <summary>
        /// Holds the last name validation state
        /// </summary>
        private ValidationState _lastNameValidationState = ValidationState.NotValidated;
        
        /// <summary>
        /// Holds the role of the user type of the current logged in user
        /// </summary>
        private UserType _userType;

        /// <summary>
        /// Holds the birthday of the member
        /// </summary>
        private DateTime? _birthday;

    #endregion
    
    #region Constructor

        /// <inheritdoc />
        public AccountDetailsViewModel(
            IAppNavigationService navigationService,
            IPopupService popupService,
            ISolbeLioMemberService solbeLioMemberService,
            SolbeLioMemberSubject solbeLioMemberSubject,
            ISolbeLioAuthService authService,
            INotificationToasterManager notificationToasterManager,
            IAsyncHelper asyncHelper,
            MobileNumberValidator mobileNumberValidator) : base(
            navigationService,
            popupService)
        {
            _solbeLioMemberService = solbeLioMemberService;
            _solbeLioMemberSubject = solbeLioMemberSubject;
            _authService = authService;
            _notificationToasterManager = notificationToasterManager;
            _asyncHelper = asyncHelper;

            MobileNumberValidator = mobileNumberValidator;

            _disposable = new();
            FirstNameValidator = new NameSurnameValidator();
            LastNameValidator = new NameSurnameValidator();

            // The validators must be created before this call because the subscriptions read
            // FirstNameValidator and LastNameValidator.
            SubscribeToObservables();

            UpdateDetailsCommand = new AsyncRelayCommand(UpdateDetailsAsync);
            ClearBirthdayCommand = new RelayCommand(OnClearBirthdayCommand);
        }

        #endregion
        
        #region Methods

        /// <inheritdoc cref="IDisposable"/>
        private void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so the subscriptions are disposed only once.
            if (_isDisposed)
                return;

            if (disposing)
            {
                // Dispose all subscriptions
                _disposable.Dispose();
            }

            _isDisposed = true;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Subscribe to RX observables
        /// </summary>
        private void SubscribeToObservables()
        {
            _solbeLioMemberSubject
                .Subscribe(OnMemberUpdate).DisposeWith(_disposable);

            MobileNumberValidator
                .IsMobileNumberValidatedChanged
                .Subscribe(_ =>
                {
                    // Mobile number validation changes can enable or disable the update button, so
                    // CanUpdateDetails is raised with them.
                    OnPropertyChanged(nameof(CanUpdateDetails));
                }).DisposeWith(_disposable);

            FirstNameValidator
                .GetPropertyChangedObservable(nameof(FirstNameValidator.Value))
                .Select(_ => FirstNameValidator.Value)
                .DistinctUntilChanged()
                .Do(_ => FirstNameValidationState = ValidationState.NotValidated)
                .Throttle(TimeSpan.FromMilliseconds(500))
                .Where(value => !string.IsNullOrEmpty(value) && value != _member.Name)
                .Subscribe(_ => FirstNameValidationState = FirstNameValidator.IsValid
                    ? ValidationState.Success
                    : ValidationState.Error)
                .DisposeWith(_disposable);

            LastNameValidator
                .GetPropertyChangedObservable(nameof(LastNameValidator.Value))
                .Select(_ => LastNameValidator.Value)
                .DistinctUntilChanged()
                .Do(_ => LastNameValidationState = ValidationState.NotValidated)
                .Throttle(TimeSpan.FromMilliseconds(500))
                .Where(value => !string.IsNullOrEmpty(value) && value != _member.LastName)
                .Subscribe(_ => LastNameValidationState = LastNameValidator.IsValid
                    ? ValidationState.Success
                    : ValidationState.Error)
                .DisposeWith(_disposable);

            this.GetPropertyChangedObservable(nameof(EmailAddress))
                .Select(_ => EmailAddress)
                .DistinctUntilChanged()
                .Do(_ =>
                {
                    // The state and the exists flag are both cleared on each edit, so an earlier
                    // "already taken" result cannot set the error text for the new input.
                    EmailValidationState = ValidationState.NotValidated;
                    _emailAddressExists = false;
                })
                .Throttle(TimeSpan.FromMilliseconds(500))
                .Where(signUpEmailAddress =>
                    !string.IsNullOrWhiteSpace(signUpEmailAddress) && signUpEmailAddress != _member.Email)
                .Do(_ => EmailValidationState = ValidationState.Validating)
                .SelectTask(ValidateEmailAddressAsync)
                .Subscribe(validationState => EmailValidationState = validationState)  
                .DisposeWith(_disposable);
        }

        /// <summary>
        /// Command of <see cref="ClearBirthdayCommand"/>
        /// <para>Clears the birthday</para>
        /// </summary>
        private void OnClearBirthdayCommand() => Birthday = null;

        /// <summary>
        /// Indicates whether the update details button should be enabled
        /// </summary>
        private bool EnsureCanUpdateDetails() => HasAnyFieldChanged() && AreFieldsValid();

        /// <summary>
        /// Checks if the member details have been changed
        /// </summary>
        private bool HasAnyFieldChanged() => MobileNumberValidator.MobileNumber != _member.MobileNumber ||
                                             MobileNumberValidator.SelectedCountryAssignment?.CountryId !=
                                             _member.MobilePhoneCountryId ||
                                             FirstNameValidator.Value != _member.Name ||
                                             LastNameValidator.Value != _member.LastName ||
                                             EmailAddress != _member.Email || Birthday != _member.Birthday;

        /// <summary>
        /// Indicates whether the fields are valid to be used when updating the details
        /// </summary>
        private bool AreFieldsValid()
        {
            // NotValidated counts as acceptable, so untouched fields and pending edits do not
            // block the update. Only Error or Validating blocks it.
            if (MobileNumberValidator.MobileNumberValidationState is not (ValidationState.NotValidated or ValidationState.Success))
                return false;

            if (FirstNameValidationState is not (ValidationState.NotValidated or ValidationState.Success))
                return false;

            if (LastNameValidationState is not (ValidationState.NotValidated or ValidationState.Success))
                return false;

            if (EmailValidationState is not (ValidationState.NotValidated or ValidationState.Success))
                return false;

            return true;
        }

        /// <summary>
        /// Called when the member changes
        /// </summary>
        private void OnMemberUpdate(SolbeLioMember member)
        {
            // A null member closes the popup instead of filling in the fields.
            if (member is null)
            {
                // OnClosePopupCommand runs without a result being set.
                OnClosePopupCommand();
                return;
            }

            // _member is set first, because the throttled filters and HasAnyFieldChanged compare
            // against it.
            _member = member;
            FirstNameValidator.Value = member.Name;
            LastNameValidator.Value = member.LastName;
            // Init runs before SelectedCountryAssignment is set, and the country is then chosen
            // from CountryAssignments by the member's country id. If no assignment matches, it is
            // null.
            MobileNumberValidator.Init(member.MobileNumber, member.MobilePhoneCountryId);
            EmailAddress = member.Email;
            Birthday = member.Birthday;

            MobileNumberValidator.SelectedCountryAssignment = MobileNumberValidator.CountryAssignments
                .FirstOrDefault(assignmentModel => assignmentModel.CountryId == member.MobilePhoneCountryId);

            UserType = member.UserType;

            FirstNameValidator.Rules.Remove(_firstNameNotEqualRule);
            // The previous rule is removed before the new one is added, so each validator holds
            // one not-equal rule, built from the latest member values.
            _firstNameNotEqualRule = new NotEqualRule(member.Name);
            FirstNameValidator.Rules.Add(_firstNameNotEqualRule);

            LastNameValidator.Rules.Remove(_lastNameNotEqualRule);
            _lastNameNotEqualRule = new NotEqualRule(member.LastName);
            LastNameValidator.Rules.Add(_lastNameNotEqualRule);
        }

        /// <summary>
        /// Update details for the member
        /// </summary>
        private async Task UpdateDetailsAsync()
        {
            IsLoading = true;

            // The email is captured before the update call, so the check below compares against
            // the email the member had when the save started.
            var previousEmailAddress = _member.Email;

            SolbeLioMemberUpdateModel memberUpdateModel = new(
                emailAddress: EmailAddress,
                firstName: FirstNameValidator.Value,
                lastName: LastNameValidator.Value,
                birthday: Birthday,
                mobileNumber: MobileNumberValidator.MobileNumber,
                mobilePhoneCountryId: MobileNumberValidator.SelectedCountryAssignment?.CountryId);

            var isSuccess =
                await _solbeLioMemberService.UpdateCurrentMemberAsync(memberUpdateModel, _cancellationToken);

            // IsLoading is cleared before the branch, so both the failure path and the success
            // path end without the loading indicator.
            IsLoading = false;

            if (isSuccess is false)
            {
                // The error toast is fire-and-forget, so the method returns without waiting for
                // it, and the popup stays open for another try.
                _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(
                    ToasterState.Error,
                    TextResources.GenericErrorText));
                return;
            }

            // A changed email signs the user out and reports EmailVerificationRequired. Otherwise
            // _userLoggedOut keeps whatever value it already holds.
            if (EmailAddress != previousEmailAddress)
            {
                // Sign-out finishes before the popup closes with the result.
                await _authService.SignOutAsync();
                _userLoggedOut = AccountDetailsResult.EmailVerificationRequired;
            }
            
            // The popup is closed before the success toast is started.
            ClosePopup.Invoke(_userLoggedOut);

            // This toast is shown as a popup-type notification and is not awaited.
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(
                ToasterState.Success,
                TextResources.UpdateDetailsSuccessfulText, 
                type: NotificationToasterType.Popup));
        }

        /// <summary>
        /// Validates the Email Address
        /// </summary>
        /// <param name="signUpEmailAddress">Email address of the user</param>
        private async Task<ValidationState> ValidateEmailAddressAsync(string signUpEmailAddress, CancellationToken cancellationToken)
        {
            // A malformed address fails here without a server call. In that case the exists flag
            // stays false, so the error text says the email is invalid.
            if (!RegexMasks.EmailValidationRegex.IsMatch(signUpEmailAddress))
                return ValidationState.Error;

            var response = await _solbeLioMemberService.EmailExistsAsync(signUpEmailAddress, cancellationToken);
            // If the lookup was cancelled after it returned, this throws, so neither the exists
            // flag nor the returned state comes from that lookup.
            cancellationToken.ThrowIfCancellationRequested();
            if (response.MemberExists)
            {
                // The error text is selected by this flag in 'EmailAddressErrorText'
                _emailAddressExists = true;
                return ValidationState.Error;   
            }
            
            return ValidationState.Success;
        }

        #endregion
}
