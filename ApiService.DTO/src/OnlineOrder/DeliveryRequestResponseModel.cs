/*
 * Response to a delivery request: its status and a tracking URL.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder;

public class DeliveryRequestResponseModel
{
    public DeliveryStatus DeliveryStatus { get; set; }

    public string TrackingUrl { get; set; }
}
