/*
 * Readonly navigation input carrying the seat position whose change is to be confirmed.
 */
using BusinessLogic.Core.Models;

namespace SolbeLio.HomeModule.NavigationModels;

public readonly struct ConfirmChangeSeatNavigationModel
{
    public NorratecSeatPositionModel SeatPosition { get; }

    public ConfirmChangeSeatNavigationModel(NorratecSeatPositionModel seatPosition)
    {
        SeatPosition = seatPosition;
    }
}
