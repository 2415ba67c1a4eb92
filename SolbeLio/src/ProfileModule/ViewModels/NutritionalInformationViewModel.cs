/*
 * A popup view model that lists the app's nutritional preference options, pre-selects the ones the
 * current member already has, and sends the chosen set to the member service. Each time both the
 * member subject and the app settings subject hold non-null values, it rebuilds the option list
 * and subscribes to each option's IsSelected changes, so views re-read CanUpdatePreferences. The
 * update command sends the selected ids. On failure it shows an error toast and leaves the popup
 * open; on success it closes the popup and shows a success toast. Disposing ends every
 * subscription.
 */
using System.Reactive.Linq;
using System.Windows.Input;
using ApiService.DTO.NutritionalPreferences;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Interfaces;
using System.Reactive.Disposables;
using ReactiveUI;
using SolbeLio.CoreModule.Interfaces.Services;
using NORRATEC.Mvvm.BaseObjects;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Subjects;
using MITAREL.Core.Extensions;

namespace SolbeLio.ProfileModule.ViewModels;

public sealed class NutritionalInformationViewModel: NorratecPopupViewModelBase, IDisposable
{
    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// Holds only the per-option IsSelected subscriptions, so a rebuild can drop them without
    /// touching the subject subscription.
    /// </summary>
    private readonly CompositeDisposable _nutritionalPreferencesChangesSubscriptions;
    
    private readonly ISolbeLioMemberService _solbeLioMemberService;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly SolbeLioAppSettingsSubject _solbeLioAppSettingsSubject;
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly MITAREL.Core.Abstractions.Interfaces.IAsyncHelper _asyncHelper;
    
    private bool _isDisposed;
    /// <summary>
    /// The member's stored preferences, sorted by id, because EnsureCanUpdatePreferences compares
    /// them element by element with the selected ids.
    /// </summary>
    private IEnumerable<CoreModule.Models.SolbeLioMemberNutritionalPreferenceModel> _memberNutritionalPreferences;
    private IEnumerable<NutritionalPreference> _allNutritionalPreference;
    private IEnumerable<NutritionalPreferenceDesignModel> _nutritionalPreferences;
    private string _description;
    private bool _isUpdating;
    
    /// <summary>
    /// Has no backing field: it is recomputed on every read and re-announced whenever an option's
    /// IsSelected changes.
    /// </summary>
    public bool CanUpdatePreferences => EnsureCanUpdatePreferences();
    public IEnumerable<NutritionalPreferenceDesignModel> NutritionalPreferences
    {
        get => _nutritionalPreferences;
        private set => SetProperty(ref _nutritionalPreferences, value);
    }
    public string Description
    {
        get => _description;
        private set => SetProperty(ref _description, value);
    }
    public bool IsUpdating
    {
        get => _isUpdating;
        private set => SetProperty(ref _isUpdating, value);
    }
    
    public ICommand UpdateNutritionalPreferencesCommand { get; }
    
    public NutritionalInformationViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        ISolbeLioMemberService solbeLioMemberService,
        SolbeLioMemberSubject solbeLioMemberSubject,
        SolbeLioAppSettingsSubject solbeLioAppSettingsSubject,
        INotificationToasterManager notificationToasterManager,
        MITAREL.Core.Abstractions.Interfaces.IAsyncHelper asyncHelper)
        : base(navigationService, popupService)
    {
        _solbeLioMemberService = solbeLioMemberService;
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _solbeLioAppSettingsSubject = solbeLioAppSettingsSubject;
        _notificationToasterManager = notificationToasterManager;
        _asyncHelper = asyncHelper;
        _disposable = new CompositeDisposable();
        _nutritionalPreferencesChangesSubscriptions = new CompositeDisposable();
        // Nesting the inner composite here means disposing _disposable also ends the option
        // subscriptions.
        _disposable.Add(_nutritionalPreferencesChangesSubscriptions);
        _memberNutritionalPreferences = [];
        _allNutritionalPreference = [];
        _nutritionalPreferences = new List<NutritionalPreferenceDesignModel>();
        UpdateNutritionalPreferencesCommand = new AsyncRelayCommand(OnUpdateNutritionalPreferencesCommandAsync);
        
        SubscribeToObservables();
    }

    private void SubscribeToObservables()
    {
        // CombineLatest emits only once both subjects have produced a non-null value. After that
        // it emits on each new value from either, rebuilding the list from the latest pair.
        _solbeLioMemberSubject.WhereNotNull()
            .CombineLatest(_solbeLioAppSettingsSubject.WhereNotNull(),
                (member, appSettings) => new { Member = member, AppSettings = appSettings })
            .Subscribe(tuple =>
            {
                OnMemberChanged(tuple.Member, tuple.AppSettings);
            })
            .DisposeWith(_disposable);
    }
    
    private void OnMemberChanged(CoreModule.Models.SolbeLioMember member, CoreModule.Models.SolbeLioLoyaltyAppModel solbeLioLoyaltyAppModel)
    {
        _memberNutritionalPreferences = member.NutritionalPreferences.OrderBy(preferenceModel => preferenceModel.NutritionalPreferenceId);
        Description = solbeLioLoyaltyAppModel.NutritionalPreferenceSetting?.CustomerFriendlyDescription;
        // Missing settings or a missing preference list yields an empty sequence, so the options
        // simply become empty.
        _allNutritionalPreference = solbeLioLoyaltyAppModel.NutritionalPreferenceSetting?.Preferences?.OrderBy(preference => preference.Id) ?? Enumerable.Empty<NutritionalPreference>();
        // New design models are created on every rebuild, so selections the user made before a new
        // member or settings value arrives are discarded.
        NutritionalPreferences = _allNutritionalPreference.Select(preference => new NutritionalPreferenceDesignModel(preference)).ToList();

        foreach (var memberPreference in _memberNutritionalPreferences)
        {
            // SingleOrDefault throws if two options share an id. Member ids with no matching
            // option select nothing.
            var nutritionalPreference = NutritionalPreferences.SingleOrDefault(nutritionalPreference => nutritionalPreference.NutritionalPreferenceId == memberPreference.NutritionalPreferenceId);
            if (nutritionalPreference is not null)
                nutritionalPreference.IsSelected = true;
        }
        
        // Clear disposes the subscriptions to the previous design models before the new ones are
        // subscribed.
        _nutritionalPreferencesChangesSubscriptions.Clear();
        foreach (var designModel in NutritionalPreferences)
        {
            designModel.GetPropertyChangedObservable(nameof(NutritionalPreferenceDesignModel.IsSelected))
                .Subscribe(x => OnPropertyChanged(nameof(CanUpdatePreferences)))
                .DisposeWith(_nutritionalPreferencesChangesSubscriptions);
        }
    }

    private async Task OnUpdateNutritionalPreferencesCommandAsync()
    {
        IsUpdating = true;
        // Only ids of currently selected options are sent, in option-list order, which is
        // ascending id.
        var success = await _solbeLioMemberService.UpdateNutritionalPreferencesAsync(NutritionalPreferences.Where(preference => preference.IsSelected)
            .Select(preference =>  preference.NutritionalPreferenceId));
        IsUpdating = false;
        
        if (!success)
        {
            // The popup stays open with the user's selection intact, and the toast runs without
            // being awaited.
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(CommonModule.Enums.ToasterState.Error, CoreModule.Resources.TextResources.GenericErrorText));
            return;
        }

        // The popup is closed before the success toast is started.
        ClosePopup();
        _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(CommonModule.Enums.ToasterState.Success, CoreModule.Resources.TextResources.NutritionalInformationSuccessfullyUpdated));
    }

    private bool EnsureCanUpdatePreferences()
    {
        var originalIdList = _memberNutritionalPreferences.Select(preferenceModel => preferenceModel.NutritionalPreferenceId);
        var newIdList = NutritionalPreferences.Where(preferenceDesignModel => preferenceDesignModel.IsSelected)
                                              .Select(preferenceDesignModel => preferenceDesignModel.NutritionalPreferenceId);
        
        // Both sequences are in ascending id order, so only a real difference makes them unequal.
        // Example: stored ids 1,3 with options 1 and 3 selected gives equal sequences, so the
        // result is false; also selecting option 2 gives 1,2,3, so the result is true. A stored id
        // with no matching option keeps the sequences unequal even when nothing has changed.
        return !originalIdList.SequenceEqual(newIdList);
    }
    private void Dispose(bool disposing)
    {
        // The guard makes repeated Dispose calls return without disposing again.
        if (_isDisposed)
            return;

        if (disposing)
            _disposable.Dispose();

        _isDisposed = true;
    }
    
    public void Dispose()
    {
        Dispose(true);
    }
}
