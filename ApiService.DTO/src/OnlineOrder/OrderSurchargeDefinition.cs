/*
 * Configured surcharge listed in OrderType.Surcharges. ProductId and Plu are non-nullable here,
 * while OnlineOrderSurchargeModel keeps them nullable and points back to this definition through
 * OrderSurchargeDefinitionId.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class OrderSurchargeDefinition
    {
        public int Id { get; set; }
        public string CustomerFriendlyName { get; set; }
        public string CustomerFriendlyDescription { get; set; }
        public byte? DisplayIndex { get; set; }
        public bool IsVisibleForCustomer { get; set; }
        public long ProductId { get; set; }
        public long Plu { get; set; }
        public decimal Value { get; set; }
    }
}
