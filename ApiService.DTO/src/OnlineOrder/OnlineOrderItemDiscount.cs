/*
 * Discount on one order item. Unlike OnlineOrderDiscount it has no Id or voucher fields, and it
 * adds DiscountedItemPLU.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderItemDiscount
    {
        public long OnlineOrderId { get; set; }
        public long OnlineOrderItemId { get; set; }
        public decimal Value { get; set; }
        public DiscountTypeEnum DiscountType { get; set; }
        public decimal AmountApplied { get; set; }
        public long DiscountedItemPLU { get; set; }
    }
}
