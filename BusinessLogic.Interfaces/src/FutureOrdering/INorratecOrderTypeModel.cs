using ApiService.DTO.OnlineOrder.MessageOnArrival;

namespace BusinessLogic.Interfaces.FutureOrdering
{
  /// <summary>
  /// An order type offered by a location, with what the screens show of it.
  /// </summary>
  public interface INorratecOrderTypeModel : IFutureOrderingOrderType
  {
    /// <summary>
    /// Order Type Description
    /// </summary>
    string Description { get; }

    /// <summary>
    /// Pickup time in minutes (Optional)
    /// </summary>
    int? PickupTime { get; }

    /// <summary>
    /// What to ask the customer on arrival for this order type (Optional)
    /// </summary>
    MessageOnArrivalSetupModel MessageOnArrival { get; }
  }
}
