/*
 * A KMS message carrying optional text, clerk id and arrival area id, a message type, and an
 * optional list of collected detail values.
 */
namespace ApiService.DTO.OnlineOrder.MessageOnArrival;

public class KmsMessage
{
    public string? MessageText { get; set; }
    public int? ClerkId { get; set; }
    public KmsMessageType MessageType { get; set; }
    public int? ArrivalAreaId { get; set; }
    public IEnumerable<KmsMessageDetail>? Details { get; set; }
}
