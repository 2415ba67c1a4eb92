/*
 * Produces a one-line delivery address for an order through the country-based formatter in
 * DeliveryHelper.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using SolbeLio.CoreModule.Helpers;

namespace SolbeLio.CoreModule.Extensions;

public static class OnlineOrderBusinessModelExtensions
{
    public static string GetDeliveryAddressString(this OnlineOrderBusinessModel onlineOrder, bool showCity = true)
    {
        // Orders without delivery details give an empty string; with showCity false the city is
        // passed as empty, which the formatter then leaves out.
        return onlineOrder.DeliveryDetails == null
            ? string.Empty
            : DeliveryHelper.FormatAddressByCountry(
                onlineOrder.DeliveryDetails.Country,
                onlineOrder.DeliveryDetails.Building,
                onlineOrder.DeliveryDetails.Unit,
                onlineOrder.DeliveryDetails.Street,
                showCity ? onlineOrder.DeliveryDetails.City : string.Empty);
    }
}
