/*
 * Wraps the placed order produced by submit-and-pay. The value may be null, so callers check it
 * before use.
 */
using SolbeLio.CoreModule.Models;

namespace SolbeLio.OrderingModule.Models;

public readonly struct SubmitAndPayForOrderResultModel
{
    public CurrentlyPlacedOrder? CurrentlyPlacedOrder { get; }


    public SubmitAndPayForOrderResultModel(CurrentlyPlacedOrder? currentlyPlacedOrder)
    {
        CurrentlyPlacedOrder = currentlyPlacedOrder;
    }
}
