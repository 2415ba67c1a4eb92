using System.Collections.Generic;
using ApiService.DTO.OnlineOrder;


namespace ApiService.DTO.LoyaltyApp
{
    /// <summary>
    /// <see cref="ApiService.DTO.OnlineOrder.OrderType"/>
    /// </summary>
    /// <remarks>
    /// It is a complete copy of OrderType when <see cref="ApiService.DTO.OnlineOrder.OrderTypeBusinessModel"/> 
    /// was used as a base class, to keep the API possitblity of this entity to be changed in the future.
    /// </remarks>
    public class LoyaltyAppOrderType
    {
        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.OrderTypeBusinessModel.Id"/>
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.OrderTypeBusinessModel.Description"/>
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.OrderTypeBusinessModel.Instructions"/>
        /// </summary>
        public string Instructions { get; set; }

        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.OrderTypeBusinessModel.MinimumOrderValueName"/>
        /// </summary>
        public string MinimumOrderValueName { get; set; }

        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.OrderTypeBusinessModel.MinimumOrderValueDescription"/>
        /// </summary>
        public string MinimumOrderValueDescription { get; set; }

        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.OrderTypeBusinessModel.MinimumOrderValue"/>
        /// </summary>
        public decimal? MinimumOrderValue { get; set; }

        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.OrderTypeBusinessModel.IsProductsRestrictionEnabled"/>
        /// </summary>
        public bool IsProductsRestrictionEnabled { get; set; }

        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.OrderTypeBusinessModel.IsEnabledForFutureOrdering"/>
        /// </summary>
        public bool IsEnabledForFutureOrdering { get; set; }

        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.OrderTypeBusinessModel.IsExtraInstructionsForOrdersEnabled"/>
        /// </summary>
        public bool IsExtraInstructionsForOrdersEnabled { get; set; }

        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.OrderTypeBusinessModel.Details"/>
        /// </summary>
        public IEnumerable<OrderTypeDetailDefinition> Details { get; set; }

        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.OrderTypeBusinessModel.Surcharges"/>
        /// </summary>
        public IEnumerable<OrderSurchargeDefinition> Surcharges { get; set; }

        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.OrderTypeBusinessModel.Disclaimers"/>
        /// </summary>
        public IEnumerable<OrderDisclaimerDefinition> Disclaimers { get; set; }

        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.OrderTypeBusinessModel.PostOrderInstructions"/>
        /// </summary>
        public IEnumerable<string> PostOrderInstructions { get; set; }

        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.OrderType.FutureOrderingMinDaysAhead"/>
        /// </summary>
        public int? FutureOrderingMinDaysAhead { get; set; }

        /// <summary>
        /// <see cref="ApiService.DTO.OnlineOrder.OrderType.FutureOrderingMaxDaysAhead"/>
        /// </summary>
        public int? FutureOrderingMaxDaysAhead { get; set; }
    }
}
