/*
 * Popup for picking a region. Text typed into SearchText goes through a deduplicated, throttled
 * stream that asks the geolocation service for autocomplete suggestions and replaces
 * AddressSuggestions with them. Choosing a suggestion first fetches its full details before
 * closing with the result, while a nearby address is returned as given. On either path, a missing
 * region or position shows an error toaster and leaves the popup open instead of closing. The
 * search subscription is held in a CompositeDisposable that Dispose releases.
 */
namespace SolbeLio.StoresModule.ViewModels;

using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.StoresModule.Models;
using SolbeLio.StoresModule.NavigationModels;
using SolbeLio.StoresModule.ViewModels.ComponentViewModels;
using SolbeLio.StoresModule.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;

public class RegionSearchViewModel : NorratecPopupViewModelBase<RegionSearchResultModel>, IDisposable
{
  private readonly ISolbeLioGeolocationService _solbeLioGeolocationService;
  private readonly IAsyncHelper _asyncHelper;
  private readonly INotificationToasterManager _notificationToasterManager;
  private readonly CompositeDisposable _disposable;
  private bool _isDisposed;
  /// <summary>
  /// Backing field for SearchText; each change feeds the autocomplete stream set up in
  /// SubscribeToObservables.
  /// </summary>
  private string _searchText;

  public RegionSearchNearbyAddressComponentViewModel NearbyAddressComponentViewModel { get; }
  /// <summary>
  /// Filled from autocomplete results; each response replaces the whole list rather than adding to
  /// it.
  /// </summary>
  public ConcurrentObservableList<RegionSearchModel> AddressSuggestions { get; }
  public string SearchText
  {
    get => _searchText;
    set => SetProperty(ref _searchText, value);
  }

  public ICommand RegionSelectedCommand { get; }
  public ICommand SelectNearbyAddressCommand { get; }


  public RegionSearchViewModel(
      IAppNavigationService navigationService,
      IPopupService popupService,
      RegionSearchNearbyAddressComponentViewModel nearestAddressComponentViewModel,
      ISolbeLioGeolocationService solbeLioGeolocationService,
      IAsyncHelper asyncHelper,
      INotificationToasterManager notificationToasterManager)
      : base(navigationService, popupService)
  {
    _solbeLioGeolocationService = solbeLioGeolocationService;
    _asyncHelper = asyncHelper;
    _notificationToasterManager = notificationToasterManager;

    NearbyAddressComponentViewModel = nearestAddressComponentViewModel;

    _disposable = new CompositeDisposable();
    AddressSuggestions = [];
    RegionSelectedCommand = new AsyncRelayCommand<RegionSearchModel>(OnRegionSuggestionSelectedAsync);
    SelectNearbyAddressCommand = new RelayCommand<RegionSearchModel>(OnSelectNearbyAddress);
    // Runs last so that AddressSuggestions and the commands already exist when the first search
    // result arrives.
    SubscribeToObservables();
  }

  private void SubscribeToObservables()
  {
    // DistinctUntilChanged drops a value equal to the previous one, and Throttle forwards only the
    // latest text after AppConstants.SearchBarsThrottle passes without a new change. Typing "a",
    // "ab" and "abc" quickly therefore triggers one search, for "abc". The subscription is stored
    // in _disposable so that Dispose ends it.
    this.GetPropertyChangedObservable(nameof(SearchText))
        .Select(_ => SearchText)
        .DistinctUntilChanged()
        .Throttle(AppConstants.SearchBarsThrottle)
        .SubscribeTask(SearchForAddressWithAutocompleteAsync, _cancellationToken)
        .DisposeWith(_disposable);
  }

  private void OnSelectNearbyAddress(RegionSearchModel region)
  {
    // A region without a position cannot be returned, so an error toaster is shown without
    // awaiting it and the popup stays open.
    if (region?.Position is null)
    {
      _asyncHelper.FireTaskAndForget(async () =>
              await _notificationToasterManager.ShowNotificationAsync(
                      ToasterState.Error,
                      TextResources.GenericErrorText,
                      type: NotificationToasterType.Popup));

      return;
    }

    ClosePopup(new RegionSearchResultModel(region));
  }

  private async Task OnRegionSuggestionSelectedAsync(RegionSearchModel selectedRegion)
  {
    // The tapped suggestion is resolved to full details here, and the resolved model, not the
    // tapped one, is what gets returned.
    var region = await _solbeLioGeolocationService.GetLocationDetailsAsync(selectedRegion, _cancellationToken);
    // If the popup's token was cancelled during the lookup, nothing is shown or closed.
    if (_cancellationToken.IsCancellationRequested)
    {
      return;
    }

    if (region?.Position is null)
    {
      _asyncHelper.FireTaskAndForget(async () =>
              await _notificationToasterManager.ShowNotificationAsync(
                      ToasterState.Error,
                      TextResources.GenericErrorText,
                      type: NotificationToasterType.Popup));
      return;
    }


    ClosePopup(new RegionSearchResultModel(region));
  }

  private async Task SearchForAddressWithAutocompleteAsync(string query, CancellationToken cancellationToken)
  {
    var response = await _solbeLioGeolocationService.AutocompleteAddressAsync(query, cancellationToken);
    // A response that arrives after its search was cancelled is dropped, so stale suggestions
    // never overwrite the list.
    if (cancellationToken.IsCancellationRequested)
    {
      return;
    }

    AddressSuggestions.ReplaceWith(response);
  }

  /// <summary>
  /// The _isDisposed flag makes repeated calls release the subscription only once.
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
    Dispose(true);
  }
}
