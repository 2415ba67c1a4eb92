/*
 * Builds an immutable location from either an online-ordering DTO plus future-ordering
 * configuration, or a cached snapshot, and derives opening hours, status and ordering flags from
 * it. Each constructor copies the descriptive fields first, then builds the order types with this
 * location as their fallback source, and calls RefreshStatus last. RefreshStatus reads those
 * settings and sets the four change-notifying properties; CanOrderNow follows from Status through
 * the setter callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Enums;
using ApiService.DTO.Location;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Cache;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.FutureOrdering;
using NORRATEC.Extensions;
using NORRATEC.Interfaces.Models;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Extensions;

namespace BusinessLogic.Core.Models
{
  /// <summary>
  /// Only the four derived flags have private change-notifying setters; every other property is
  /// assigned once in a constructor.
  /// </summary>
  public abstract class LocationModelBase : NotifyPropertyChanged, IFutureOrderingLocation, ILocationModel
  {
    private bool _canOrderNow;
    
    private LocationStatus _status;

    private BusinessLogic.Interfaces.Models.NorratecOpeningHoursModel _openingHours;
    private bool _isFutureOrderingAvailable;
    private bool _canOrderAhead;

    public int LocationNo { get; }
    
    public string Name { get; }
    
    public string Description { get; }
    
    public string LocationNotes { get; }

    public NorratecPosition Position { get; }
    
    public string Address { get; }
    
    public string PostCode { get; }

    public string City { get; }

    public string PhoneNumber { get; }

    public string EmailAddress { get; }
    
    public string TimeZoneId { get; }
    
    public string Suburb { get; }

    public IEnumerable<LocationOrderingTimeInfoModel> OrderingTimeInfo { get; }
    
    public OnlineOrderingStatus OnlineOrderingStatus { get; }
    
    public int? FutureOrderingMinDaysAhead { get; }
    
    public int? FutureOrderingMaxDaysAhead { get; }
    
    public TimeSpan ClosingTimeBuffer { get; }
    
    public TimeSpan OrderAheadBuffer { get; }
    
    public int? PickupTime { get; }
    
    public double DeliveryRadiusInMiles { get; }
    
    public double DeliveryRadiusInKilometers { get; }

    public IReadOnlyList<INorratecOrderTypeModel> OrderTypes { get; }

    public AvailablePickupTimeSchemaModel AvailablePickupTimeSchema { get; }

    public bool CanOrderNow
    {
      get => _canOrderNow;
      private set => SetProperty(ref _canOrderNow, value);
    }

    public LocationStatus Status
    {
      get => _status;
      // The callback handed to SetProperty recomputes CanOrderNow, so it is true only when online
      // ordering is Available and the new status is Open.
      private set => SetProperty(ref _status, value, () => { CanOrderNow = OnlineOrderingStatus == OnlineOrderingStatus.Available && Status == LocationStatus.Open; });
    }

    public BusinessLogic.Interfaces.Models.NorratecOpeningHoursModel OpeningHours
    {
      get => _openingHours;
      private set => SetProperty(ref _openingHours, value);
    }

    public bool IsFutureOrderingAvailable
    {
      get => _isFutureOrderingAvailable;
      private set => SetProperty(ref _isFutureOrderingAvailable, value);
    }

    public bool CanOrderAhead
    {
      get => _canOrderAhead;
      private set => SetProperty(ref _canOrderAhead, value);
    }

    protected LocationModelBase(OnlineOrderingLocationModel onlineOrderingLocationModel,
      IFutureOrderingConfiguration configuration)
    {
      LocationNo = onlineOrderingLocationModel.LocationNo;
      Name = onlineOrderingLocationModel.LocationFriendlyName;
      Description = onlineOrderingLocationModel.LocationDescription;
      LocationNotes = onlineOrderingLocationModel.LocationNotes;
      
      Position = new NorratecPosition(onlineOrderingLocationModel.Latitude.GetValueOrDefault(),
        onlineOrderingLocationModel.Longitude.GetValueOrDefault());
      
      Address = onlineOrderingLocationModel.StreetAddress;
      PostCode = onlineOrderingLocationModel.PostCode;
      City = onlineOrderingLocationModel.Suburb;
      PhoneNumber = onlineOrderingLocationModel.LocationPhone;
      EmailAddress = onlineOrderingLocationModel.LocationEmail;
      TimeZoneId = onlineOrderingLocationModel.TimeZoneId;
      Suburb = onlineOrderingLocationModel.Suburb;
      // Keeps one entry per DayOfWeek; a null list becomes an empty read-only list, so
      // OrderingTimeInfo is never null.
      OrderingTimeInfo = onlineOrderingLocationModel.OrderingTimeInfo?.DistinctBy(timeInfo => timeInfo.DayOfWeek) ?? new List<LocationOrderingTimeInfoModel>().AsReadOnly();
      OnlineOrderingStatus = onlineOrderingLocationModel.OnlineOrderingStatus;
      FutureOrderingMinDaysAhead = onlineOrderingLocationModel.FutureOrderingMinDaysAhead;
      FutureOrderingMaxDaysAhead = onlineOrderingLocationModel.FutureOrderingMaxDaysAhead;

      // When the DTO carries no pickup schema, one is built from configuration; the int casts
      // truncate, so an EndBuffer of 15.5 minutes gives an offset of 15.
      AvailablePickupTimeSchema = onlineOrderingLocationModel.AvailablePickupTimes ??
        new AvailablePickupTimeSchemaModel()
        {
          NextTickInMinutes = (int) configuration.Interval,
          OrderingTimeEndOffsetInMinutes = (int) configuration.EndBuffer.TotalMinutes,
          OrderingTimeStartOffsetInMinutes = (int) configuration.StartBuffer.TotalMinutes,
          DelayFirstTickAfterAsapInMinutes = (int) configuration.DelayFirstTickAfterAsapInMinutes
        };
      
      OrderAheadBuffer = configuration.OrderAheadBuffer;
      
      // Derived from whichever schema was chosen above, so an end offset of 30 gives a 30-minute
      // buffer; this must run after AvailablePickupTimeSchema is set.
      ClosingTimeBuffer = TimeSpan.FromMinutes(AvailablePickupTimeSchema.OrderingTimeEndOffsetInMinutes);

      PickupTime = onlineOrderingLocationModel.GetPickupTime();

      // Passing this while still constructing works only because the order-type constructor reads
      // settings assigned above (time info, time zone, buffers, schema, day limits); moving this
      // block earlier would hand it unset values. ToReadOnlyList runs the projection now, not
      // lazily.
      OrderTypes = onlineOrderingLocationModel.OrderTypes?.Select(
          orderType => new NorratecOrderTypeModel(orderType, this, onlineOrderingLocationModel.MessageOnArrivalSetup))
        .ToReadOnlyList() ?? new List<NorratecOrderTypeModel>().AsReadOnly();

      // Only Kilometers is converted; any other unit type is taken as miles, and both properties
      // hold the same radius in the two units.
      DeliveryRadiusInMiles = onlineOrderingLocationModel.DeliveryRadiusUnitType == DeliveryRadiusUnitType.Kilometers
        ? NorratecUnitConverters.KilometersToMiles(onlineOrderingLocationModel.DeliveryRadius)
        : onlineOrderingLocationModel.DeliveryRadius;

      DeliveryRadiusInKilometers = onlineOrderingLocationModel.DeliveryRadiusUnitType == DeliveryRadiusUnitType.Kilometers
        ? onlineOrderingLocationModel.DeliveryRadius
        : NorratecUnitConverters.MilesToKilometers(onlineOrderingLocationModel.DeliveryRadius);

      RefreshStatus();
    }

    /// <summary>
    /// Restores a cached location: buffers and schema are copied as stored rather than derived from
    /// configuration, order types are rebuilt from their cached form without a location, and time
    /// info is not deduplicated.
    /// </summary>
    protected LocationModelBase(CacheableLocationModel cacheableLocationModel)
    {
      PickupTime = cacheableLocationModel.PickupTime;
      LocationNo = cacheableLocationModel.LocationNo;
      Name = cacheableLocationModel.Name;
      Description = cacheableLocationModel.Description;
      LocationNotes = cacheableLocationModel.LocationNotes;
      Position = cacheableLocationModel.Position;
      Address = cacheableLocationModel.Address;
      PostCode = cacheableLocationModel.PostCode;
      City = cacheableLocationModel.City;
      PhoneNumber = cacheableLocationModel.PhoneNumber;
      EmailAddress = cacheableLocationModel.EmailAddress;
      TimeZoneId = cacheableLocationModel.TimeZoneId;
      Suburb = cacheableLocationModel.Suburb;
      OrderingTimeInfo = cacheableLocationModel.OrderingTimeInfo ?? new List<LocationOrderingTimeInfoModel>().AsReadOnly();
      OnlineOrderingStatus = cacheableLocationModel.OnlineOrderingStatus;
      FutureOrderingMinDaysAhead = cacheableLocationModel.FutureOrderingMinDaysAhead;
      FutureOrderingMaxDaysAhead = cacheableLocationModel.FutureOrderingMaxDaysAhead;
      ClosingTimeBuffer = cacheableLocationModel.ClosingTimeBuffer;
      OrderAheadBuffer = cacheableLocationModel.OrderAheadBuffer;
      AvailablePickupTimeSchema = cacheableLocationModel.AvailablePickupTimeSchema;
      OrderTypes = cacheableLocationModel.OrderTypes?.Select(
          cacheableOrderType => new NorratecOrderTypeModel(cacheableOrderType))
        .ToReadOnlyList() ?? new List<NorratecOrderTypeModel>().AsReadOnly();

      RefreshStatus();
    }

    /// <summary>
    /// Recomputes the derived flags from the current settings; it must run after all other
    /// properties are set and can be called again later. Assigning Status also refreshes
    /// CanOrderNow.
    /// </summary>
    public void RefreshStatus()
    {
      OpeningHours = this.GetOpeningHours();
      Status = this.GetLocationStatus();
      IsFutureOrderingAvailable = ((IFutureOrderingLocation)this).IsFutureOrderingAvailable();
      CanOrderAhead = ((IFutureOrderingLocation)this).CanOrderAhead();
    }
  }
}
