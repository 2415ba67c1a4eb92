/*
 * Turns an order's delivery action into the text shown on the order summary configuration tile.
 */
using System.Globalization;
using ApiService.DTO.Enums;
using CommunityToolkit.Maui.Converters;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.HomeModule.Converters;

public class DeliverableActionToTextConverter : BaseConverterOneWay<DeliverableAction, string>
{
    public override string DefaultConvertReturnValue { get; set; } = default!;

    public override string ConvertFrom(DeliverableAction value, CultureInfo? culture)
    {
        // Only LeaveAtDoor gets the leave-at-door text, and every other action value gets the
        // meet-at-door text.
        return value != DeliverableAction.LeaveAtDoor ? TextResources.CurrentlyPlacedOrderSummaryOrderConfigTileMeetAtDoorText : TextResources.CurrentlyPlacedOrderSummaryOrderConfigTileLeaveAtDoorText;
    }
}
