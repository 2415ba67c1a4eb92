namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// Points spent from one member balance.
    /// </summary>
    public class PointsTransaction
    {
        /// <summary>
        /// A Points and a money cost types of an order or an item
        /// </summary>
        public PointsCost PointsCost { get; set; }

        /// <summary>
        /// Null when the spend is not tied to a specific balance.
        /// </summary>
        public long? PoolMemberBalanceId { get; set; }
    }
}
