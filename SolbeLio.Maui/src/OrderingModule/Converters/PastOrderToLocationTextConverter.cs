/*
 * Describes where a past order was fulfilled. Delivery uses DeliveryFromFormat, a table number of
 * zero or less means pick-up, and a positive table number means dine-in at that table. A null past
 * order gives empty text.
 */
using ApiService.DTO.OnlineOrder;

using CommunityToolkit.Maui.Converters;


using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models;

using DataTransferObject = SolbeLio.CoreModule.Models.PastOrderModel;

namespace SolbeLio.Maui.OrderingModule.Converters;

[Microsoft.Maui.Controls.Xaml.AcceptEmptyServiceProvider]
public class PastOrderToLocationTextConverter : BaseConverterOneWay<DataTransferObject, string>
{
    public override string DefaultConvertReturnValue { get; set; }

    public override string ConvertFrom(DataTransferObject pastOrder, System.Globalization.CultureInfo culture)
    {
        if (pastOrder is null)
        {
            return string.Empty;
        }

        if (pastOrder.OnlineOrder.IsDelivery)
        {
            // A missing Location passes null into string.Format, which renders it as empty text
            // rather than throwing.
            return string.Format(TextResources.DeliveryFromFormat, pastOrder.Location?.FriendlyName);
        }

        if (pastOrder.OnlineOrder.TableNumber <= 0)
        {
            return string.Format(TextResources.PickUpFormat, pastOrder.Location?.FriendlyName);
        }

        return string.Format(TextResources.DineInTableFormat, pastOrder.Location?.FriendlyName, pastOrder.OnlineOrder.TableNumber);
    }
}
