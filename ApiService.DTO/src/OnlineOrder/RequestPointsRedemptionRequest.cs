/*
 * Get-only properties, fixed by the constructor, pair an online order with the type of points
 * payment requested for it.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder;

public class RequestPointsRedemptionRequest
{
    public OnlineOrderBusinessModel Order { get; }
    public RequestedPointsPaymentType RequestedPointsPaymentType { get; }

    /// <summary>
    /// The payment type defaults to MaxPointsPayment when the caller omits it, and the order is
    /// stored as passed, with no null check.
    /// </summary>
    public RequestPointsRedemptionRequest(OnlineOrderBusinessModel onlineOrder, RequestedPointsPaymentType requestedPointsPaymentType = RequestedPointsPaymentType.MaxPointsPayment)
    {
        Order = onlineOrder;
        RequestedPointsPaymentType = requestedPointsPaymentType;
    }
}
