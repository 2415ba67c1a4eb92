/*
 * Discount record for a menu flow activation. Because this is a struct, reading
 * OnlineOrderMenuFlowActivation.Discount gives a copy, so change the fields on a local value and
 * assign the whole value back.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    public struct OnlineOrderComboDiscount
    {
        public long OnlineOrderId { get; set; }
        public long OnlineOrderMFActivationID { get; set; }
        public decimal Value { get; set; }
        public DiscountTypeEnum DiscountType { get; set; }

        public decimal AmountApplied { get; set; }
    }
}
