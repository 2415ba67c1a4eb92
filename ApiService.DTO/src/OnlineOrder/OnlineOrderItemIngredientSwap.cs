/*
 * Records one ingredient on an order item being replaced by another, identified by old and new PLU
 * and name. It has an optional modifier and extra price, plus the ITaxableItem pricing fields.
 */
using ApiService.DTO.Interfaces;
using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderItemIngredientSwap : ITaxableItem
    {
        public long Id { get; set; }
        public long OrderItemId { get; set; }
        public long OldIngredientPlu { get; set; }
        public string OldIngredientName { get; set; }
        public long NewIngredientPlu { get; set; }
        public string NewIngredientName { get; set; }
        public long? ModifierId { get; set; }
        public string ModifierName { get; set; }
        /// <summary>
        /// Nullable, so a swap may have no extra charge; null is a different value from an explicit
        /// 0.
        /// </summary>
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
