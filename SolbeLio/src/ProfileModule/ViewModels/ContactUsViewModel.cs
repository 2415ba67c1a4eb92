/*
 * Backs a contact form popup. It loads country assignments, contact reasons and named locations
 * from service observables, and prefills email and mobile number from the current member. Email
 * and mobile number are validated reactively as they change, with the results published in
 * EmailValidationState and MobileNumberValidationState. CanSubmit is recomputed through change
 * notifications raised by the reason, location, comment, email and mobile setters. SendFormCommand
 * builds a ContactFormEntryModel from the current values, sends it, shows a success or error
 * toaster, and closes the popup on success. Every subscription is held in one CompositeDisposable
 * that Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ApiService.DTO.LoyaltyApp;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.StoresModule.Interfaces;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;

namespace SolbeLio.ProfileModule.ViewModels;

public sealed class ContactUsViewModel : NorratecPopupViewModelBase, IDisposable
{
    /// <summary>
    /// Collects every subscription made in SubscribeToObservables, so a single Dispose stops all
    /// the streams together.
    /// </summary>
    private readonly CompositeDisposable _disposable = [];
    private readonly ISolbeLioLoyaltyAppService _solbeLioLoyaltyAppService;
    private readonly SolbeLioMemberSubject _memberSubject;
    private readonly ISolbeLioLocationService _solbeLioLocationService;
    private readonly ISolbeLioAppSettingsService _solbeLioAppSettingsService;

    #region Private fields
    private bool _isDisposed;
    private LoyaltyAppCountryAssignmentModel? _selectedCountryAssignment;
    private bool _isEmailAndMobileLocked;
    private IEnumerable<SolbeLioContactFormReasonModel>? _reasons;
    private SolbeLioContactFormReasonModel? _selectedReason;
    private IEnumerable<SolbeLioLocationModel>? _locations;
    private SolbeLioLocationModel? _selectedLocation;
    private string? _comment;
    private string? _mobileNumber;
    private string? _email;
    private bool _isLoading;
    private ValidationState _emailValidationState;
    private ValidationState _mobileNumberValidationState;
    private LoyaltyAppCountryAssignmentModel? _memberCountryAssignment;
    #endregion

    public ContactUsViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        SolbeLioMemberSubject memberSubject,
        ISolbeLioLoyaltyAppService solbeLioLoyaltyAppService,
        ISolbeLioLocationService solbeLioLocationService,
        ISolbeLioAppSettingsService solbeLioAppSettingsService) : base(navigationService, popupService)
    {
        _memberSubject = memberSubject;
        _solbeLioLoyaltyAppService = solbeLioLoyaltyAppService;
        _solbeLioLocationService = solbeLioLocationService;
        _solbeLioAppSettingsService = solbeLioAppSettingsService;
        // Created before SubscribeToObservables runs, because the app-settings subscription fills
        // this list and the member subscription searches it.
        CountryAssignments = new ConcurrentObservableList<LoyaltyAppCountryAssignmentModel>(null);
        SendFormCommand = new AsyncRelayCommand(SendFormCommandAsync);
        SubscribeToObservables();
    }

    #region Properties
    /// <summary>
    /// Evaluated on every read rather than stored. Bindings learn of changes only because the
    /// setters of the five inputs it checks raise a change notification for it.
    /// </summary>
    public bool CanSubmit => EnsureCanSubmit();

    /// <summary>
    /// Gets the country assignments.
    /// </summary>
    public ConcurrentObservableList<LoyaltyAppCountryAssignmentModel> CountryAssignments { get; }

    public LoyaltyAppCountryAssignmentModel? SelectedCountryAssignment
    {
        get => _selectedCountryAssignment;
        set => SetProperty(ref _selectedCountryAssignment, value);
    }

    public bool IsEmailAndMobileLocked
    {
        get => _isEmailAndMobileLocked;
        private set => SetProperty(ref _isEmailAndMobileLocked, value);
    }

    public IEnumerable<SolbeLioContactFormReasonModel>? Reasons
    {
        get => _reasons;
        private set => SetProperty(ref _reasons, value);
    }

    public SolbeLioContactFormReasonModel? SelectedReason
    {
        get => _selectedReason;
        // The callback raises CanSubmit, so a submit control bound to it refreshes when the reason
        // changes; the same pattern repeats in the next four setters.
        set => SetProperty(ref _selectedReason, value, () => OnPropertyChanged(nameof(CanSubmit)));
    }

    public IEnumerable<SolbeLioLocationModel>? Locations
    {
        get => _locations;
        private set => SetProperty(ref _locations, value);
    }

    public SolbeLioLocationModel? SelectedLocation
    {
        get => _selectedLocation;
        set => SetProperty(ref _selectedLocation, value, () => OnPropertyChanged(nameof(CanSubmit)));
    }

    public string? Comment
    {
        get => _comment;
        set => SetProperty(ref _comment, value, () => OnPropertyChanged(nameof(CanSubmit)));
    }

    public string? MobileNumber
    {
        get => _mobileNumber;
        set => SetProperty(ref _mobileNumber, value, () => OnPropertyChanged(nameof(CanSubmit)));
    }

    public string? Email
    {
        get => _email;
        set => SetProperty(ref _email, value, () => OnPropertyChanged(nameof(CanSubmit)));
    }

    /// <summary>
    /// Gets or sets the is loading.
    /// </summary>
    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value);
    }

    /// <summary>
    /// Gets or sets the validation state of the email.
    /// </summary>
    public ValidationState EmailValidationState
    {
        get => _emailValidationState;
        private set => SetProperty(ref _emailValidationState, value);
    }

    /// <summary>
    /// Gets or sets the validation state of the login mobile number.
    /// </summary>
    public ValidationState MobileNumberValidationState
    {
        get => _mobileNumberValidationState;
        private set => SetProperty(ref _mobileNumberValidationState, value);
    }

    /// <summary>
    /// Gets the member country assignment.
    /// </summary>
    public LoyaltyAppCountryAssignmentModel? MemberCountryAssignment
    {
        get => _memberCountryAssignment;
        private set => SetProperty(ref _memberCountryAssignment, value);
    }

    public ICommand SendFormCommand { get; }
    #endregion

    #region Private methods
    private void SubscribeToObservables()
    {
        // Null settings emissions are dropped, so the list keeps its previous contents instead of
        // being cleared.
        _solbeLioAppSettingsService.GetAppSettings(_cancellationToken)
            .Where(appSettings => appSettings is not null)
            .Subscribe(appSettings => CountryAssignments.ReplaceWith(appSettings.CountryAssignments))
            .DisposeWith(_disposable);

        _solbeLioLoyaltyAppService.ObserveContactReasons(_cancellationToken)
            .Subscribe(contactReasons => Reasons = contactReasons)
            .DisposeWith(_disposable);

        _solbeLioLocationService.GetLocations(_cancellationToken)
            .Subscribe(locations =>
            {
                // Locations without a friendly name are excluded, and the rest are sorted by that
                // name; for example, names "B", "" and "A" become "A" then "B".
                var activeLocations = locations
                    .Where(location => !string.IsNullOrEmpty(location.FriendlyName))
                    .OrderBy(location => location.FriendlyName)
                    .ToList();

                Locations = activeLocations;
            })
            .DisposeWith(_disposable);

        _memberSubject.Subscribe(member =>
        {
            var isMemberLogged = member.IsMemberLogged();
            // With no logged-in member, the fields are unlocked and cleared.
            // MemberCountryAssignment keeps whatever value it had before.
            if (!isMemberLogged)
            {
                IsEmailAndMobileLocked = false;
                Email = string.Empty;
                MobileNumber = string.Empty;
                return;
            }

            // Only task members get the fields locked; other user types can still edit the
            // prefilled values.
            IsEmailAndMobileLocked = member.UserType == ApiService.Core.Authentication.Enums.UserType.TaskMember;
            Email = member.Email;
            MobileNumber = member.MobileNumber;
            // Searches the list as it stands at this moment. If country assignments arrive after
            // the member, this stays null until the member subject emits again.
            MemberCountryAssignment = CountryAssignments.FirstOrDefault(assignment => assignment.CountryId == member.MobilePhoneCountryId);
        }).DisposeWith(_disposable);

        // Each distinct new number first resets the state to NotValidated. Blank values stop at
        // that point. Non-blank values are validated only after 500 ms without another change, so
        // typing "0171" quickly triggers a single validation of "0171".
        this.GetPropertyChangedObservable(nameof(MobileNumber))
            .Select(_ => MobileNumber)
            .DistinctUntilChanged()
            .Do(_ => MobileNumberValidationState = ValidationState.NotValidated)
            .Where(logInMobileNumber => !string.IsNullOrWhiteSpace(logInMobileNumber))
            .Throttle(TimeSpan.FromMilliseconds(500))
            .Do(_ => MobileNumberValidationState = ValidationState.Validating)
            .Select(ValidateMobileNumber)
            .Subscribe(validationState => MobileNumberValidationState = validationState)
            .DisposeWith(_disposable);

        // Re-validates the current number whenever the selected country changes, with no throttle,
        // because the length limits come from that country. An empty number is skipped and keeps
        // its current state.
        this.GetPropertyChangedObservable(nameof(SelectedCountryAssignment))
            .DistinctUntilChanged()
            .Select(_ => MobileNumber)
            .Where(mobileNumber => !string.IsNullOrEmpty(mobileNumber))
            .Do(_ => MobileNumberValidationState = ValidationState.Validating)
            .Select(ValidateMobileNumber)
            .Subscribe(validationState => MobileNumberValidationState = validationState)
            .DisposeWith(_disposable);

        // Unlike the mobile pipeline, the throttle comes before the emptiness filter. An empty
        // email is therefore reset to NotValidated at once and then dropped after the 500 ms quiet
        // period without being validated.
        this.GetPropertyChangedObservable(nameof(Email))
            .Select(_ => Email)
            .DistinctUntilChanged()
            .Do(_ => EmailValidationState = ValidationState.NotValidated)
            .Throttle(TimeSpan.FromMilliseconds(500))
            .Where(emailAddress => !string.IsNullOrEmpty(emailAddress))
            .Do(_ => EmailValidationState = ValidationState.Validating)
            .Select(ValidateEmailAddress)
            .Subscribe(validationState => EmailValidationState = validationState)
            .DisposeWith(_disposable);
    }

    /// <summary>
    /// Receives only non-empty input from the email pipeline. It returns Success when the regex
    /// matches and Error otherwise, with no intermediate state.
    /// </summary>
    private static ValidationState ValidateEmailAddress(string? emailAddress)
    {
        var isEmailFormatCorrect = RegexMasks.EmailValidationRegex.IsMatch(emailAddress!);

        if (isEmailFormatCorrect)
        {
            return ValidationState.Success;
        }

        return ValidationState.Error;
    }

    private ValidationState ValidateMobileNumber(string? mobileNumber)
    {
        // The length check runs first and short-circuits the regex. With no country selected it
        // fails, so every number yields Error until a country is chosen.
        if (!IsMobileNumberLengthValid(mobileNumber) || !RegexMasks.MobileNumberValidationRegex.IsMatch(mobileNumber!))
        {
            return ValidationState.Error;
        }

        return ValidationState.Success;
    }

    private bool IsMobileNumberLengthValid(string? mobileNumber)
    {
        if (SelectedCountryAssignment is null)
        {
            return false;
        }

        // Both limits are inclusive; with a minimum of 8 and a maximum of 12, "12345678" (length
        // 8) passes and "1234567" (length 7) fails.
        return mobileNumber!.Length >= SelectedCountryAssignment.MobilePhoneMinLength
            && mobileNumber.Length <= SelectedCountryAssignment.MobilePhoneMaxLength;
    }

    /// <summary>
    /// Expects SelectedReason and SelectedLocation to be set, as CanSubmit requires. They are
    /// dereferenced without checks, and the command itself has no can-execute condition.
    /// </summary>
    private async Task SendFormCommandAsync()
    {
        IsLoading = true;
        
        // MemberId is null when the member subject holds no value. Email confirmation of receipt
        // is always requested.
        var contactUsModel = new ContactFormEntryModel
        {
            ContactReasonId = SelectedReason!.Id,
            Email = Email!,
            MemberId = _memberSubject.Value?.Id,
            LocationId = SelectedLocation!.LocationNo,
            Message = Comment!,
            PhoneNumber = MobileNumber!,
            ConfirmReceivingContactFormWithEmail = true
        };
        var result = await _solbeLioLoyaltyAppService.AddContactFormEntryAsync(contactUsModel);

        // If the popup's token was cancelled while the request ran, the method returns without
        // further state changes or toasters.
        if (_cancellationToken.IsCancellationRequested)
        {
            return;
        }

        IsLoading = false;

        // On failure, the popup stays open with the entered values so the user can send again.
        if (!result)
        {
            await _popupService.ShowPopupAsync<ToasterViewModel, ToasterNavigationModel>(new ToasterNavigationModel(ToasterState.Error, TextResources.ContactUsPopupFailedToSendText));
            return;
        }

        await _popupService.ShowPopupAsync<ToasterViewModel, ToasterNavigationModel>(new ToasterNavigationModel(ToasterState.Success, TextResources.ContactUsPopupContactFormSentText));
        // The popup closes only after the success toaster call has completed.
        ClosePopup.Invoke();
    }

    private bool EnsureCanSubmit()
    {
        // Checks presence only. A whitespace-only comment, email or number counts as missing, and
        // the email and mobile validation states are not consulted.
        return SelectedReason is not null
            && SelectedLocation is not null
            && !string.IsNullOrWhiteSpace(Comment)
            && !string.IsNullOrWhiteSpace(Email)
            && !string.IsNullOrWhiteSpace(MobileNumber);
    }
    #endregion

    #region IDisposable
    /// <summary>
    /// Repeated calls return early through _isDisposed. The subscriptions are released only on the
    /// disposing path.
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
    /// Disposes this instance and all its managed and observable resources.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
    }
    #endregion
}
