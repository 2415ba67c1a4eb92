/*
 * Top-level arrival message setup: an optional id and area prompt, the arrival areas, and a
 * setup-wide details list. Each area also carries its own DetailsToCollect.
 */
namespace ApiService.DTO.OnlineOrder.MessageOnArrival;

public class MessageOnArrivalSetupModel
{
    public int? SetupId { get; set; }
    public string? CustomerFriendlyAreaPrompt { get; set; }
    public IEnumerable<MessageOnArrivalAreaModel>? ArrivalAreas { get; set; }
    public IEnumerable<MessageOnArrivalDetailToCollectModel>? DetailsToCollect { get; set; }
}
