/*
 * Popup showing one store's details, filled by InitializeAsync from the navigation model. It
 * builds a seven-day opening-hours list ordered by the instance's week-start setting. Its commands
 * close the popup with an order-here result, toggle the store as a favourite, start a phone call
 * or email, or open map directions. Favouriting is tied to whether the member subject reports a
 * logged-in member, and that subscription is released by Dispose.
 */
namespace SolbeLio.StoresModule.ViewModels;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ApiService.DTO.Location;
using BusinessLogic.Core.Extensions;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.StoresModule.NavigationModels;
using MITAREL.Agnostics.Extensions;

public sealed class StoreDetailsViewModel : NorratecPopupViewModelBase<StoreDetailsResultModel>, IInitializeWith<StoreDetailsNavigationModel>, IDisposable
{
  private readonly IDisposable _memberChangedSubscription;
  private readonly ISolbeLioInstanceSettings _instanceSettings;
  private readonly IMapService _mapService;
  private readonly ISolbeLioMemberService _memberService;
  private readonly IPlatformService _platformService;
  /// <summary>
  /// Computed on first use through DaysOfWeek and then shared by all instances; Enum.GetValues
  /// yields Sunday through Saturday in that order.
  /// </summary>
  private static IEnumerable<DayOfWeek> s_daysOfWeek;
  private static IEnumerable<DayOfWeek> DaysOfWeek => s_daysOfWeek ??= Enum.GetValues(typeof(DayOfWeek)).OfType<DayOfWeek>();
  private bool _isDisposed;
  private bool _isMemberLogged;
  private SolbeLioLocationModel _location;
  private IEnumerable<LocationOrderingTimeInfoModel> _openingHours;

  public bool IsMemberLogged
  {
    get => _isMemberLogged;
    private set => SetProperty(ref _isMemberLogged, value);
  }
  public SolbeLioLocationModel Location
  {
    get => _location;
    private set => SetProperty(ref _location, value);
  }
  public IEnumerable<LocationOrderingTimeInfoModel> OpeningHours
  {
    get => _openingHours;
    private set => SetProperty(ref _openingHours, value);
  }
  public bool LocationDescriptionVisibilitySetting { get; }

  public ICommand OrderHereCommand { get; }
  public ICommand ToggleFavouriteCommand { get; }
  public ICommand ContactCommand { get; }
  public ICommand CallCommand { get; }
  public ICommand ShowDirectionsCommand { get; }

  public StoreDetailsViewModel(
      IAppNavigationService navigationService,
      IPopupService popupService,
      ISolbeLioInstanceSettings instanceSettings,
      IMapService mapService,
      ISolbeLioMemberService memberService,
      SolbeLioMemberSubject memberSubject,
      IPlatformService platformService)
      : base(navigationService, popupService)
  {
    _instanceSettings = instanceSettings;
    _mapService = mapService;
    _memberService = memberService;
    _platformService = platformService;
    LocationDescriptionVisibilitySetting = instanceSettings.IsLocationDescriptionVisible;

    OrderHereCommand = new RelayCommand(OnOrderHereCommand);
    // Favouriting can run only while IsMemberLogged is true.
    ToggleFavouriteCommand = new AsyncRelayCommand(ToggleFavoriteStoreAsync, () => IsMemberLogged);
    // Calling and emailing are offered only when the store has a non-empty phone number or email
    // address respectively.
    CallCommand = new RelayCommand(Call, () => !string.IsNullOrEmpty(Location.PhoneNumber));
    ContactCommand = new AsyncRelayCommand(ContactAsync, () => !string.IsNullOrEmpty(Location.EmailAddress));
    ShowDirectionsCommand = new AsyncRelayCommand(ShowDirectionsAsync);

    // Updates IsMemberLogged on every member update; the subscription is disposed in Dispose.
    _memberChangedSubscription = memberSubject
      .Subscribe(member => IsMemberLogged = member.IsMemberLogged());
  }

  public async Task InitializeAsync(StoreDetailsNavigationModel navigationModel)
  {
    Location = navigationModel.Location;

    var orderedDaysOfWeek = GetOrderedDaysOfTheWeek();
    // For each day this takes the store's first entry for that day, or a placeholder holding only
    // DayOfWeek when there is no entry or OrderingTimeInfo is null. A store with only Monday hours
    // thus yields seven items: its Monday entry and six placeholders. Select is lazy, so the
    // lookups run when the list is enumerated.
    OpeningHours = orderedDaysOfWeek.Select(day
      => Location.OrderingTimeInfo?.FirstOrDefault(orderingTimeInfo => orderingTimeInfo.DayOfWeek == day)
        ?? new LocationOrderingTimeInfoModel { DayOfWeek = day });

    // Nothing asynchronous happens here; this only completes the Task-returning InitializeAsync.
    await Task.CompletedTask;
  }

  private IEnumerable<DayOfWeek> GetOrderedDaysOfTheWeek()
  {
    // ToList makes a new list, so reordering it leaves the cached sequence untouched.
    var daysOfWeek = DaysOfWeek.ToList();

    if (_instanceSettings.DoesWeekStartAtMonday)
    {
      // Called with Sunday and the last index, so a week starting on Monday ends with Sunday.
      daysOfWeek.Move(DayOfWeek.Sunday, daysOfWeek.Count - 1);
    }

    return daysOfWeek;
  }

  private void OnOrderHereCommand()
  {
    // True tells the caller that the user chose to order at this store.
    ClosePopup(new StoreDetailsResultModel(true));
  }

  private async Task ToggleFavoriteStoreAsync()
  {
    // Whether the store is added or removed is decided by the member service, which receives the
    // popup's cancellation token.
    await _memberService.ToggleFavouriteLocationAsync(Location, _cancellationToken);
  }

  private async Task ContactAsync()
  {
    await _platformService.ComposeEmailAsync(Location.EmailAddress);
  }

  private void Call()
  {
    _platformService.MakePhoneCall(Location.PhoneNumber);
  }

  private async Task ShowDirectionsAsync()
  {
    await _mapService.OpenMapsAsync(Location.ToOpenMapArgs());
  }

  /// <summary>
  /// The _isDisposed flag makes repeated calls dispose the member subscription only once.
  /// </summary>
  private void Dispose(bool disposing)
  {
    if (_isDisposed)
    {
      return;
    }

    if (disposing)
    {
      _memberChangedSubscription.Dispose();
    }

    _isDisposed = true;
  }

  public void Dispose()
  {
    Dispose(true);
  }
}
