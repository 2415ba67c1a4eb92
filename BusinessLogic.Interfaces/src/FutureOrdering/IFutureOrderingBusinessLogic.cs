using System.Collections.Generic;
using BusinessLogic.Shared.FutureOrdering;

namespace BusinessLogic.Interfaces.FutureOrdering
{
  /// <summary>
  /// Builds the pick-up times offered for future orders of one order type.
  /// </summary>
  public interface IFutureOrderingBusinessLogic
  {
    /// <summary>
    /// Gets list of available times for future ordering
    /// </summary>
    IEnumerable<FutureOrderingPickUpTimesModel> GetFutureOrderingTimes(
      IFutureOrderingOrderType orderType);
  }
}
