/*
 * Status record of one pay-by-points attempt, with the amount in dollars and in points, a
 * user-facing error message and the creation time.
 */
using ApiService.DTO.Enums;
using System;

namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderPayByPointsTransaction
    {
        public string PointsRedemptionTransactionId { get; set; }
        public OrderTransactionStatus OrderTransactionStatus { get; set; }
        public decimal AmountInDollars { get; set; }
        public decimal AmountInPoints { get; set; }
        public string UserFriendlyErrorMessage { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
