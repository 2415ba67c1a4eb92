using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// Related to save order command: Free product left as null.
    /// </summary>
    public struct OnlineOrderSurchargeModel
    {
        /// <summary>
        /// Struct, so edits made to a copy taken from a collection do not change the stored
        /// surcharge.
        /// </summary>
        public long Id { get; set; }
        public long OnlineOrderId { get; set; }
        public int OrderSurchargeDefinitionId { get; set; }
        /// <summary>
        /// Null when the surcharge is not tied to a delivery provider.
        /// </summary>
        public DeliveryProviderType? DeliveryProvider { get; set; }
        public string CustomerFriendlyName { get; set; }
        public string CustomerFriendlyDescription { get; set; }
        /// <summary>
        /// Null leaves ordering unspecified; byte limits the index to 0-255.
        /// </summary>
        public byte? DisplayIndex { get; set; }
        public bool IsVisibleForCustomer { get; set; }
        public OrderSurchargeType SurchargeType { get; set; }
        public bool SurchargeIsTaxExempt { get; set; }
        /// <summary>
        /// ProductId and PLU are nullable so surcharges without a product can be stored.
        /// </summary>
        public long? ProductId { get; set; }
        public long? PLU { get; set; }
        /// <summary>
        /// Nullable: set only when the surcharge posts to a tender media.
        /// </summary>
        public int? MediaNo { get; set; }
        public decimal Value { get; set; }

        /// <summary>
        /// Related to save order command: Typically equal with <see cref="Value" /> if there wasn't
        /// custom business logic for adapting the amount due to some conditions
        /// Otherwise, this amount would be used for placing the order
        /// </summary>
        public decimal AmountApplied { get; set; }

        /// <summary>
        /// Related to save order command: if the surcharge was placed externally this should be true
        /// </summary>
        public bool IsExternal { get; set; }
        /// <summary>
        /// Related to save order command: if it is true it will just show the amount on report (in POS)
        /// It won't post the saleitem
        /// </summary>
        public bool? ForReportsOnly { get; set; }
        /// <summary>
        /// Related to save order command: set to OurBumper for all orders that don't have lifecycle management.
        /// For optional processors with lifecycle management this should be set to the actual provider (ex. DoorDash)
        /// </summary>
        public OrderSurchargeSourceType SurchargeSource { get; set; }

        /// <summary>
        /// Used for TraceLog
        /// </summary>
        public override string ToString()
        {
            // Includes the definition id so log lines can be matched to their
            // OrderSurchargeDefinition.
            return $"{CustomerFriendlyDescription}, surcharge type: {SurchargeType}, amount applied: {AmountApplied}, surcharge definition id: {OrderSurchargeDefinitionId} ";
        }
    }
}
