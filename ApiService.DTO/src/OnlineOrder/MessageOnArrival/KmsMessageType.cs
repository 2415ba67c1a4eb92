/*
 * Message kind: Default (0) or MessageOnArrival (1).
 */
namespace ApiService.DTO.OnlineOrder.MessageOnArrival
{
    public enum KmsMessageType
    {
        Default,
        MessageOnArrival
    }
}
