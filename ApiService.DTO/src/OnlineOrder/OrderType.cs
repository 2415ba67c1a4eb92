/*
 * Describes one way of ordering: its category and instructions, an optional minimum order value,
 * future-ordering limits in days, and the detail fields, surcharges, disclaimers and delivery
 * providers that apply to it.
 */
using ApiService.DTO.Enums;
using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    public class OrderType
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string Instructions { get; set; }
        public string MinimumOrderValueName { get; set; }
        public string MinimumOrderValueDescription { get; set; }
        /// <summary>
        /// Null means no minimum is set, which is different from a minimum of 0.
        /// </summary>
        public decimal? MinimumOrderValue { get; set; }
        public bool IsProductsRestrictionEnabled { get; set; }
        public bool IsEnabledForFutureOrdering { get; set; }
        public bool IsExtraInstructionsForOrdersEnabled { get; set; }
        public IEnumerable<OrderTypeDetailDefinition> Details { get; set; }
        public IEnumerable<OrderSurchargeDefinition> Surcharges { get; set; }
        public IEnumerable<OrderDisclaimerDefinition> Disclaimers { get; set; }
        public IEnumerable<string> PostOrderInstructions { get; set; }
        /// <summary>
        /// Both bounds are nullable day counts, kept separate from the IsEnabledForFutureOrdering
        /// flag.
        /// </summary>
        public int? FutureOrderingMinDaysAhead { get; set; }
        public int? FutureOrderingMaxDaysAhead { get; set; }
        public OrderTypeCategory Category { get; set; }
        public IEnumerable<DeliveryProviderType> SupportedDeliveryProviders { get; set; }
    }
}
