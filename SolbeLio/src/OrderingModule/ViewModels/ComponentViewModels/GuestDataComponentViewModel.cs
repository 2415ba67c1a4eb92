/*
 * Collects a guest's name, email and mobile number with a chosen country, validates each field
 * reactively and, once all three pass, builds a guest data model and can push it to the shared
 * current order. Each property change feeds an Rx pipeline that resets that field's state to
 * NotValidated, waits for a pause in input, then validates; the mobile number is also checked
 * against the member service asynchronously. Every validation state setter reruns
 * ValidateGuestData, which recomputes IsValid and GuestData. Guest data already held by the
 * current order is copied in by SetGuestData under event suppression, so neither the pipelines nor
 * ValidateGuestData react to it. Disposing ends every subscription and disposes the token source.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.DTO.LoyaltyApp;
using BusinessLogic.Core.Models;
using ReactiveUI;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Models;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Abstractions.Utilities;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;

namespace SolbeLio.OrderingModule.ViewModels.ComponentViewModels;

public sealed class GuestDataComponentViewModel : NotifyPropertyChanged, IDisposable, ISuppressEvents
{
    private readonly CompositeDisposable _disposable;
    private readonly CancellationTokenSource _cancellationTokenSource;
    private readonly ISolbeLioAppSettingsService _solbeLioAppSettingsService;
    private readonly ISolbeLioMemberService _solbeLioMemberService;
    private readonly SolbeLioCurrentOrder _solbeLioCurrentOrder;
    private bool _isDisposed;
    private bool _isValid;
    private string _name;
    private string _email;
    private string _mobileNumber;
    private LoyaltyAppCountryAssignmentModel _selectedCountryAssignment;
    private ValidationState _guestMobileNumberValidationState;
    private ValidationState _guestFirstNameValidationState;
    private ValidationState _guestEmailValidationState;

    public NorratecGuestDataModel GuestData { get; private set; }

    /// <summary>
    /// Suppression depth: EventsAreSuppressed treats any value above zero as suppressed, and both
    /// the input pipelines and ValidateGuestData check it.
    /// </summary>
    public int SuppressedEvents { get; set; }

    public bool EventsAreSuppressed => SuppressedEvents > 0;

    public ConcurrentObservableList<LoyaltyAppCountryAssignmentModel> CountryAssignments { get; }

    public string GuestMobileNumberErrorText
    {
        get
        {
            // Empty unless the mobile state is Error; then a number outside the country's length
            // bounds gets the incomplete-number text, and any other failure gets the member-exists
            // text.
            if (GuestMobileNumberValidationState != ValidationState.Error)
            {
                return string.Empty;
            }

            return !IsGuestMobileNumberLengthValid(MobileNumber)
                ? TextResources.NotCompleteMobileNumberValidationErrorText
                : TextResources.MemberExistMobileNumberValidationErrorText;
        }
    }

    public bool IsValid
    {
        get => _isValid;
        private set => SetProperty(ref _isValid, value);
    }

    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    public string Email
    {
        get => _email;
        set => SetProperty(ref _email, value);
    }

    public string MobileNumber
    {
        get => _mobileNumber;
        set => SetProperty(ref _mobileNumber, value);
    }

    public LoyaltyAppCountryAssignmentModel SelectedCountryAssignment
    {
        get => _selectedCountryAssignment;
        set => SetProperty(ref _selectedCountryAssignment, value);
    }

    public ValidationState GuestMobileNumberValidationState
    {
        get => _guestMobileNumberValidationState;
        private set => SetProperty(ref _guestMobileNumberValidationState, value,
            () =>
            {
                // On Error the error text is announced again so the view shows the message for the
                // current number; every change then reruns ValidateGuestData.
                if (value == ValidationState.Error)
                {
                    OnPropertyChanged(nameof(GuestMobileNumberErrorText));
                }

                ValidateGuestData();
            });
    }

    public ValidationState GuestFirstNameValidationState
    {
        get => _guestFirstNameValidationState;
        private set => SetProperty(ref _guestFirstNameValidationState, value, ValidateGuestData);
    }

    public ValidationState GuestEmailValidationState
    {
        get => _guestEmailValidationState;
        private set => SetProperty(ref _guestEmailValidationState, value, ValidateGuestData);
    }

    /// <summary>
    /// When false, ValidateGuestData still builds GuestData but does not write it back to the
    /// current order.
    /// </summary>
    public bool UpdateCurrentOrder { get; set; } = true;
    
    public GuestDataComponentViewModel(ISolbeLioAppSettingsService solbeLioAppSettingsService,
        ISolbeLioMemberService solbeLioMemberService, SolbeLioCurrentOrder solbeLioCurrentOrder)
    {
        _solbeLioAppSettingsService = solbeLioAppSettingsService;
        _solbeLioMemberService = solbeLioMemberService;
        _solbeLioCurrentOrder = solbeLioCurrentOrder;
        _disposable = new CompositeDisposable();
        CountryAssignments = new ConcurrentObservableList<LoyaltyAppCountryAssignmentModel>();
        _cancellationTokenSource = new CancellationTokenSource();
        // The token source joins the composite so disposal releases it along with the
        // subscriptions; subscribing here means guest data already on the order is applied during
        // construction.
        _disposable.Add(_cancellationTokenSource);
        SubscribeToObservables();
    }

    /// <summary>
    /// Meant for a using block, as in SetGuestData, so fields can be assigned without triggering
    /// validation.
    /// </summary>
    public SuppressEventsDisposable SuppressEvents() => new(this);
    
    private void SubscribeToObservables()
    {
        // WhenAnyValue also emits the current value, so both existing and later non-null guest
        // data on the order are mirrored into the editable fields.
        _solbeLioCurrentOrder
            .WhenAnyValue(x => x.GuestData)
            .WhereNotNull()
            .Subscribe(_ => 
            {
                SetGuestData(_solbeLioCurrentOrder.GuestData);
            })
            .DisposeWith(_disposable);

        // Each non-null settings emission replaces the whole country list.
        _solbeLioAppSettingsService
            .GetAppSettings(_cancellationTokenSource.Token, false)
            .WhereNotNull()
            .Subscribe(appSettings =>
            {
                CountryAssignments.ReplaceWith(appSettings.CountryAssignments);
            })
            .DisposeWith(_disposable);
        
        // A country or number change resets the state at once; after 500 ms without further
        // changes the latest number is checked only if it is non-empty and a country is selected.
        // Example: five keystrokes 100 ms apart give five resets but one check, 500 ms after the
        // last. The async check's result becomes the new state.
        this.GetPropertyChangedObservable(nameof(SelectedCountryAssignment))
            .Merge(this.GetPropertyChangedObservable(nameof(MobileNumber)))
            .Where(_ => !EventsAreSuppressed)
            .Do(_ => GuestMobileNumberValidationState = ValidationState.NotValidated)
            .Throttle(TimeSpan.FromMilliseconds(500))
            .Select(_ => MobileNumber)
            .Where(logInMobileNumber => !string.IsNullOrEmpty(logInMobileNumber) && SelectedCountryAssignment != null)
            .Do(_ => GuestMobileNumberValidationState = ValidationState.Validating)
            .SelectTask(GuestValidateMobileNumberAsync, _cancellationTokenSource.Token)
            .Subscribe(validationState =>
            {
                GuestMobileNumberValidationState = validationState;
            })
            .DisposeWith(_disposable);
        
        // DistinctUntilChanged skips repeated notifications of the same name; an empty name is
        // filtered out after the reset, so it stays NotValidated and keeps IsValid false.
        this.GetPropertyChangedObservable(nameof(Name))
            .Where(_ => !EventsAreSuppressed)
            .Select(_ => Name)
            .DistinctUntilChanged()
            .Do(_ => GuestFirstNameValidationState = ValidationState.NotValidated)
            .Throttle(TimeSpan.FromMilliseconds(200))
            .Where(guestFirstName => !string.IsNullOrEmpty(guestFirstName))
            .Subscribe(_ => GuestValidateFirstName())
            .DisposeWith(_disposable);

        // Same shape as the name pipeline with a 200 ms pause: an empty email stays NotValidated
        // instead of being matched.
        this.GetPropertyChangedObservable(nameof(Email))
            .Where(_ => !EventsAreSuppressed)
            .Select(_ => Email)
            .DistinctUntilChanged()
            .Do(_ => GuestEmailValidationState = ValidationState.NotValidated)
            .Throttle(TimeSpan.FromMilliseconds(200))
            .Where(guestEmail => !string.IsNullOrEmpty(guestEmail))
            .Subscribe(_ => GuestValidateEmail())
            .DisposeWith(_disposable);
    }

    private void SetGuestData(NorratecGuestDataModel guestData)
    {
        // Inside the suppression scope the pipelines and ValidateGuestData skip these assignments,
        // so validity and GuestData are set here directly and nothing is written back to the
        // order.
        using (SuppressEvents())
        {
            Name = guestData.Name;
            Email = guestData.Email;
            MobileNumber = guestData.MobileNumber;
            SelectedCountryAssignment = guestData.CountryAssignment;
            
            GuestMobileNumberValidationState = ValidationState.Success;
            GuestFirstNameValidationState = ValidationState.Success;
            GuestEmailValidationState = ValidationState.Success;
            GuestData = guestData;
            IsValid = true;
        }
    }
    
    /// <summary>
    /// A number that fails the format regex or the country's length bounds yields Error without
    /// calling the service; otherwise Error means a member already has that number in that country
    /// and Success means none does.
    /// </summary>
    private async Task<ValidationState> GuestValidateMobileNumberAsync(string logInMobileNumber, CancellationToken cancellationToken)
    {
        if (RegexMasks.MobileNumberValidationRegex.IsMatch(logInMobileNumber) &&
            IsGuestMobileNumberLengthValid(logInMobileNumber))
        {
            var validationResult = await _solbeLioMemberService.MobileNumberExistsAsync(logInMobileNumber, SelectedCountryAssignment.CountryId, cancellationToken);
            // A cancellation that arrives after the await becomes an exception rather than a
            // returned state.
            cancellationToken.ThrowIfCancellationRequested();
            return validationResult.MemberExists ? ValidationState.Error : ValidationState.Success;
        }

        return ValidationState.Error;
    }
    
    private void GuestValidateFirstName()
    {
        // Whitespace-only names become Error here, although the pipeline filters only empty
        // strings.
        GuestFirstNameValidationState = !string.IsNullOrWhiteSpace(Name) ? ValidationState.Success : ValidationState.Error;
    }
    
    private void GuestValidateEmail()
    {
        if (string.IsNullOrEmpty(Email))
        {
            GuestEmailValidationState = ValidationState.NotValidated;
        }
        
        GuestEmailValidationState = RegexMasks.EmailValidationRegex.IsMatch(Email) ? ValidationState.Success : ValidationState.Error;
    }
    
    /// <summary>
    /// Bounds are inclusive and come from the selected country, which must be set: with min 9 and
    /// max 11, lengths 9, 10 and 11 pass while 8 and 12 fail.
    /// </summary>
    private bool IsGuestMobileNumberLengthValid(string guestMobileNumber) =>
        !string.IsNullOrWhiteSpace(guestMobileNumber) &&
        guestMobileNumber.Length >= SelectedCountryAssignment.MobilePhoneMinLength &&
        guestMobileNumber.Length <= SelectedCountryAssignment.MobilePhoneMaxLength;
    
    /// <summary>
    /// Skipped while suppressed, since SetGuestData sets the result itself.
    /// </summary>
    private void ValidateGuestData()
    {
        if (EventsAreSuppressed)
        {
            return;
        }

        // All three states must be Success; NotValidated or Validating count as invalid just like
        // Error.
        IsValid=
            GuestMobileNumberValidationState == ValidationState.Success &&
            GuestFirstNameValidationState == ValidationState.Success &&
            GuestEmailValidationState == ValidationState.Success;

        if (!IsValid)
        {
            // Clearing GuestData means consumers never see a partially validated guest.
            GuestData = null;
            return;
        }

        // A new model is built on every valid pass rather than mutating the previous one.
        GuestData = new NorratecGuestDataModel
        {
            Name = Name,
            Email = Email,
            MobileNumber = MobileNumber,
            CountryAssignment = SelectedCountryAssignment
        };

        if (UpdateCurrentOrder)
        {
            _solbeLioCurrentOrder.UpdateGuestData(GuestData);
        }
    }

    private void Dispose(bool disposing)
    {
        // Repeated calls do nothing; disposing the composite ends all subscriptions and releases
        // the token source.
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

    public void Dispose() => Dispose(true);
}
