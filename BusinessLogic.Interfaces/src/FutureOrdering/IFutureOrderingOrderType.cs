using System;
using ApiService.DTO.Enums;
using ApiService.DTO.Location;
using ApiService.DTO.OnlineOrder;

namespace BusinessLogic.Interfaces.FutureOrdering
{
  /// <summary>
  /// Order-type settings that drive future-ordering times, including the location time zone and
  /// ordering hours they are worked out in.
  /// </summary>
  public interface IFutureOrderingOrderType
  {
    /// <summary>
    /// Order Type Id
    /// </summary>
    int Id { get; }

    /// <summary>
    /// Is the order type enabled for future ordering on the backoffice
    /// </summary>
    bool IsEnabledForFutureOrdering { get; }

    /// <summary>
    /// Minimum Days in advance to order (on the order type)
    /// </summary>
    int? FutureOrderingMinDaysAhead { get; }

    /// <summary>
    /// Maximum Days in advance to order (on the order type)
    /// </summary>
    int? FutureOrderingMaxDaysAhead { get; }

    /// <summary>
    /// Order Ahead Buffer
    /// </summary>
    TimeSpan OrderAheadBuffer { get; }

    /// <summary>
    /// Location Timezone Id
    /// </summary>
    string LocationTimeZoneId { get; }

    /// <summary>
    /// The location ordering time info
    /// </summary>
    System.Collections.Generic.IEnumerable<LocationOrderingTimeInfoModel> OrderingTimeInfo { get; }

    /// <summary>
    /// Available Pickup Time Schema
    /// </summary>
    public AvailablePickupTimeSchemaModel AvailablePickupTimeSchema { get; }

    /// <summary>
    /// Order Type Category
    /// </summary>
    public OrderTypeCategory Category { get; }

    /// <summary>
    /// Delivery Provider Type
    /// </summary>
    public DeliveryProviderType? DeliveryProviderType { get; set; }
  }
}
