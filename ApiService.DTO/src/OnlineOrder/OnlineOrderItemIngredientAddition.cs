/*
 * Describes an ingredient added to an order item, with an optional modifier and extra price. It
 * also has the ITaxableItem tax, gross, net, sale and points fields, so code written against that
 * interface can handle it alongside order items and menu flow items.
 */
using ApiService.DTO.Interfaces;
using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderItemIngredientAddition : ITaxableItem
    {
        public long Id { get; set; }
        public long OrderItemId { get; set; }
        public long IngredientPlu { get; set; }
        public string IngredientName { get; set; }
        public long? ModifierId { get; set; }
        public string ModifierName { get; set; }
        public decimal? ExtraPrice { get; set; }
        /// <summary>
        /// Decimal, so fractional quantities are allowed; of the ingredient change types, only
        /// additions carry a quantity.
        /// </summary>
        public decimal Qty { get; set; }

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
