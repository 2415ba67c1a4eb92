/*
 * Carries a message-on-arrival setup and the id of the currently placed order together as
 * navigation input.
 */
using ApiService.DTO.OnlineOrder.MessageOnArrival;

namespace SolbeLio.HomeModule.NavigationModels;

public struct ArrivalInfoNavigationModel
{
    public MessageOnArrivalSetupModel Setup { get; }

    public long CurrentlyPlacedOrderId { get; }

    public ArrivalInfoNavigationModel(MessageOnArrivalSetupModel setup, long currentlyPlacedOrderId)
    {
        Setup = setup;
        CurrentlyPlacedOrderId = currentlyPlacedOrderId;
    }
}
