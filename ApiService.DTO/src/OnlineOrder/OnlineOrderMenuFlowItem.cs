// Ignore Spelling: UI

using ApiService.DTO.Interfaces;
using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// One selected item inside a menu flow activation, taxed on its own.
    /// </summary>
    public class OnlineOrderMenuFlowItem : ITaxableItem
    {
        public long Id { get; set; }
        public long OnlineOrderMenuFlowActivationId { get; set; }
        /// <summary>
        /// Links this selection to the matching ordered item.
        /// </summary>
        public long OnlineOrderItemId { get; set; }
        public int MenuFlowPageId { get; set; }
        public long PLU { get; set; }
        public int Quantity { get; set; }
        /// <summary>
        /// Plain int, as on OnlineOrderItemModel.
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// Related to save order command: If item was part of a sub flow that modified the price, this should not be null.
        /// In that scenario, that number would be stored either as a fixed sale price in dollars (in case where ProductSaleOverride type is passed)
        /// or the recipe multiplicator.
        /// Otherwise this value should be set to null.
        /// </summary>
        public decimal? Value { get; set; }
        
        /// <summary>
        /// Related to save order command: Should not be null
        /// </summary>
        public string DisplayName { get; set; }
        /// <summary>
        /// Related to save order command: Should not be null
        /// </summary>
        public string DisplayDescription { get; set; }
        /// <summary>
        /// Related to save order command: Should not be null
        /// </summary>
        public decimal UnitPrice { get; set; }
        /// <summary>
        /// Related to save order command: Should not be null, this value depends on UI implementation.
        /// </summary>
        public OnlineOrderItemIngredientsChanges IngredientsChanges { get; set; }

        public decimal? TaxBase { get; set; }
        public IEnumerable<TaxValue> Taxes { get; set; }
        public AppliedDiscountDollars AppliedDiscountDollars { get; set; }
        public decimal? GrossValue { get; set; }
        public decimal? NettValue { get; set; }
        public decimal? SaleValueInitial { get; set; }
        public decimal? SaleValueFinal { get; set; }

        /// <summary>
        /// Points price of this selected item, as on order items.
        /// </summary>
        public PointsCost PointsCost { get; set; }
        /// <summary>
        /// Set on refund lines to point at the refunded item.
        /// </summary>
        public long? RefundedOrderItemId { get; set; }
        public bool IsRefunded { get; set; }
    }
}
