using ApiService.DTO.Rewards;
using System;
using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// A combo or upsell instance on an order, holding its selected items and pricing.
    /// </summary>
    public class OnlineOrderMenuFlowActivation
    {
        public long Id { get; set; }
        public long OnlineOrderId { get; set; }
        public int MenuFlowId { get; set; }

        /// <summary>
        /// Related to save order command: This field <b>may be</b> null if an upsell was not provided by the customer.
        /// </summary>
        public Guid? ActivationGuid { get; set; }
        /// <summary>
        /// Related to save order command: this is the value of menu flow value after applying it's subflows
        /// </summary>
        public decimal Value { get; set; }

        /// <summary>
        /// Price before subflows; kept beside UnitPrice and Value so the change can be compared.
        /// </summary>
        public decimal? SaleValueInitial { get; set; }

        /// <summary>
        /// Related to save order command: this would be equal to SaleValueInitial if Initial subflow is not applied
        /// </summary>
        public decimal? InitialUnitPrice { get; set; }

        /// <summary>
        /// Related to save order command: This is the total value (also includes the value after applying initial subflow) i.e Quantity * Value.
        /// Placeholder function should not apply any value changes here based on subflows applied i.e. use UnitPrice to calculate this field.
        /// </summary>
        public decimal TotalValue { get; set; }
        /// <summary>
        /// Nullable counterpart of TotalValue before subflows, e.g. Quantity 2 at initial 5.00
        /// gives 10.00.
        /// </summary>
        public decimal? TotalValueInitial { get; set; }


        /// <summary>
        /// Each entry refers back via OnlineOrderMenuFlowActivationId and links to an
        /// OnlineOrderItem.
        /// </summary>
        public IEnumerable<OnlineOrderMenuFlowItem> MenuFlowItems { get; set; }
        public string DisplayName { get; set; }
        public string DisplayDescription { get; set; }
        /// <summary>
        /// Related to save order command: would be equal to 1 from the start.
        /// </summary>
        public int Quantity { get; set; }
        /// <summary>
        /// Related to save order command: would be equal to 1 from the start
        /// </summary>
        public int InitialQuantity { get; set; }
        /// <summary>
        /// Related to save order command: this would be equal to initial unit price if none activation subflows are applied.
        /// If there are activation subflows,  calculation would be based on the sum of their gross and net values.
        /// </summary>
        public decimal UnitPrice { get; set; }

        public string SpecialInstructions { get; set; }


        /// <summary>
        /// When false, Discount is expected to stay at its default, as discounts apply only on
        /// upsells.
        /// </summary>
        public bool IsUpsell { get; set; }

        /// <summary>
        /// Related to save order command: Discounts applied only on upsells
        /// </summary>
        public OnlineOrderComboDiscount Discount { get; set; }

        /// <summary>
        /// Related to save order command: this is the list of rewards redeem record
        /// </summary>
        public RewardRedemptionModel RewardRedemption { get; set; }

        /// <summary>
        /// Related to save order command: The menu flow could be added from a third party catalog service through in which case these values could only have meaning to that third party service 
        /// </summary>
        public int? BrandId { get; set; }
        /// <summary>
        /// Dollar discount share allocated to this activation.
        /// </summary>
        public AppliedDiscountDollars AppliedDiscountDollars { get; set; }
    }
}
