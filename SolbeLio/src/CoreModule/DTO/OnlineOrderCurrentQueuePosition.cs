/*
 * Pairs a web order's identifier with its current position in a queue.
 */
namespace SolbeLio.CoreModule.DTO
{
    public class OnlineOrderCurrentQueuePosition
    {
        public long WebOrderId { get; set; }
        public int Position { get; set; }
    }
}
