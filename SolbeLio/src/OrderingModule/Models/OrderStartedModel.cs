/*
 * Immutable record of how an order was started: the location, the order type, and an optional
 * pick-up time and seat position, either of which may be null.
 */
using SolbeLio.CoreModule.Models;

namespace SolbeLio.OrderingModule.Models;

public class OrderStartedModel
{
    public SolbeLioLocationModel Location { get; }
    public global::BusinessLogic.Core.Models.NorratecOrderTypeModel OrderType { get; }
    public DateTime? SelectedPickUpTime { get; }
    public global::BusinessLogic.Core.Models.NorratecSeatPositionModel? SelectedSeatPosition { get; }


    public OrderStartedModel(SolbeLioLocationModel location, global::BusinessLogic.Core.Models.NorratecOrderTypeModel orderType, DateTime? selectedPickUpTime, global::BusinessLogic.Core.Models.NorratecSeatPositionModel? selectedSeatPosition)
    {
        Location          = location;
        OrderType         = orderType;
        SelectedPickUpTime = selectedPickUpTime;
        SelectedSeatPosition = selectedSeatPosition;
    }
}
