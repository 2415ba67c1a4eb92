/*
 * One arrival area with customer-friendly and KMS names, both initialised with default!, and an
 * optional list of details to collect.
 */
namespace ApiService.DTO.OnlineOrder.MessageOnArrival;

public class MessageOnArrivalAreaModel
{
    public int Id { get; set; }
    public string CustomerFriendlyName { get; set; } = default!;
    public string KmsName { get; set; } = default!;
    public IEnumerable<MessageOnArrivalDetailToCollectModel>? DetailsToCollect { get; set; }
}
