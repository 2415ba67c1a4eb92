using System;
using ApiService.DTO.OnlineOrder;

namespace BusinessLogic.Interfaces.FutureOrdering
{
  /// <summary>
  /// A location with the extra settings needed to offer future orders.
  /// </summary>
  public interface IFutureOrderingLocation : ILocationModel
  {
    /// <summary>
    /// Location Future Ordering Min Days in Advance Information (Optional)
    /// </summary>
    int? FutureOrderingMinDaysAhead { get; }

    /// <summary>
    /// Location Future Ordering Max Days in Advance Information (Optional)
    /// </summary>
    int? FutureOrderingMaxDaysAhead { get; }

    /// <summary>
    /// is future ordering available on the location
    /// </summary>
    bool IsFutureOrderingAvailable { get; }

    /// <summary>
    /// Location Order Ahead Buffer
    /// </summary>
    TimeSpan OrderAheadBuffer { get; }

    /// <summary>
    /// Can the location accept future orders from the given order type
    /// </summary>
    bool CanOrderAhead { get; }

    /// <summary>
    /// Available Pickup Time Schema
    /// </summary>
    AvailablePickupTimeSchemaModel AvailablePickupTimeSchema { get; }
  }
}
