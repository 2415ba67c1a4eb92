/*
 * Pairs a detail-to-collect id with the value provided for it, both optional.
 */
namespace ApiService.DTO.OnlineOrder.MessageOnArrival;

public class KmsMessageDetail
{
    public int? DetailToCollectId { get; set; }
    public string? ProvidedValue { get; set; }
}
