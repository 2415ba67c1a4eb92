/*
 * Contract for an item carrying tax values: settable sale values, tax base, taxes and dollar
 * discount, with gross and nett exposed read-only.
 */
using System.Collections.Generic;
using ApiService.DTO.OnlineOrder;

namespace ApiService.DTO.Interfaces
{
    public interface ITaxableItem
    {
        decimal? SaleValueInitial { get; set; }
        decimal? SaleValueFinal { get; set; }
        decimal? TaxBase { get; set; }
        /// <summary>
        /// These are get-only, so implementers decide how gross and nett values are produced.
        /// </summary>
        decimal? GrossValue { get; }
        decimal? NettValue { get; }
        IEnumerable<TaxValue> Taxes { get; set; }
        AppliedDiscountDollars AppliedDiscountDollars { get; set; }
    }
}
