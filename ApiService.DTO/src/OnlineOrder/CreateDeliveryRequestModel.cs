/*
 * Request body naming the delivery provider for a new delivery.
 */
using ApiService.DTO.Enums;
namespace ApiService.DTO.OnlineOrder;

public class CreateDeliveryRequestModel
{
    public DeliveryProviderType DeliveryProvider { get; set; }
}
