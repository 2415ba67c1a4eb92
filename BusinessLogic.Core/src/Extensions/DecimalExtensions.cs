/*
 * Applies a price change to a decimal price according to the chosen mode and returns the changed
 * price.
 */
using System;
using ApiService.DTO.Enums;

namespace BusinessLogic.Core.Extensions
{
    public static class DecimalExtensions
    {
        /// <summary>
        /// A null change value counts as zero in every mode. With Amount or Percentage the price
        /// then comes back unchanged, and with SetPrice the result is zero. Example: 80 with
        /// Percentage 25 gives 80 - 80 * 25 / 100 = 60.
        /// </summary>
        public static decimal RecalculateUsingPriceChangeValue(this decimal toRecalculate, PriceChangeMode priceChangeMode, decimal? priceChangeValue)
        {
            decimal newPrice;
            switch (priceChangeMode)
            {
                case PriceChangeMode.Amount:
                    newPrice = toRecalculate - priceChangeValue.GetValueOrDefault();
                    break;
                case PriceChangeMode.SetPrice:
                    newPrice = priceChangeValue.GetValueOrDefault();
                    break;
                case PriceChangeMode.Percentage:
                    newPrice = toRecalculate - toRecalculate * priceChangeValue.GetValueOrDefault() / 100;
                    break;
                case PriceChangeMode.None:
                    newPrice = toRecalculate;
                    break;
                default:
                    // Any mode value other than the four handled above throws instead of returning
                    // a price.
                    throw new ArgumentOutOfRangeException(nameof(priceChangeMode), $"{priceChangeMode} is not supported");
            }

            return newPrice;
        }
    }
}
