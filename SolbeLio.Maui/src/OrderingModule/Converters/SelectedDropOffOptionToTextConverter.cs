using System.Globalization;
using ApiService.DTO.Enums;
using CommunityToolkit.Maui.Converters;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.OrderingModule.Converters;

/// <summary>
/// Maps each drop-off option to its localized label; any value other than MeetAtDoor or LeaveAtDoor shows as
/// empty text rather than failing.
/// </summary>
public class SelectedDropOffOptionToTextConverter : BaseConverterOneWay<DeliverableAction, string>
{
    public override string DefaultConvertReturnValue { get; set; } = string.Empty;

    public override string ConvertFrom(DeliverableAction value, CultureInfo culture)
    {
        // New DeliverableAction members fall to the empty-string arm until given their own
        // resource text.
        return value switch
        {
            DeliverableAction.MeetAtDoor => TextResources.DropOffSectionComponentMeetAtMyDoor,
            DeliverableAction.LeaveAtDoor => TextResources.DropOffSectionComponentLeaveAtDoor,
            _ => string.Empty
        };
    }
}
