/*
 * Order-level discount: Value and DiscountType describe the discount, AmountApplied holds the
 * applied amount, and VoucherCode and VoucherRedemptionId can link it to a voucher.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderDiscount
    {
        public long Id { get; set; }
        public long OnlineOrderId { get; set; }
        public decimal Value { get; set; }
        public DiscountTypeEnum DiscountType { get; set; }
        public decimal AmountApplied { get; set; }
        public string VoucherCode { get; set; }
        /// <summary>
        /// Nullable, so a discount does not need a voucher redemption.
        /// </summary>
        public long? VoucherRedemptionId { get; set; }
    }
}
