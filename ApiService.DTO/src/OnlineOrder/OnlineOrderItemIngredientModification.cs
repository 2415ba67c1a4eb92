/*
 * Records a change made through a modifier to an ingredient on an order item. It has the same
 * ITaxableItem pricing fields as additions and swaps.
 */
using ApiService.DTO.Interfaces;
using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderItemIngredientModification : ITaxableItem
    {
        public long Id { get; set; }
        public long OrderItemId { get; set; }
        public long IngredientPlu { get; set; }
        public string IngredientName { get; set; }
        /// <summary>
        /// Non-nullable here, unlike in additions and swaps, so every modification has a
        /// ModifierId; a value that is never set reads as 0.
        /// </summary>
        public long ModifierId { get; set; }
        public string ModifierName { get; set; }
        public decimal? ExtraPrice { get; set; }

        public decimal? TaxBase { get; set; }
        public IEnumerable<TaxValue> Taxes { get; set; }
        public decimal? GrossValue { get; set; }
        public decimal? NettValue { get; set; }
        public decimal? SaleValueInitial { get; set; }
        public decimal? SaleValueFinal { get; set; }
        public AppliedDiscountDollars AppliedDiscountDollars { get; set; }
        public PointsCost PointsCost { get; set; }
    }
}
