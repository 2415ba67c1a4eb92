/*
 * Shows what a past order cost, in points or in money, by combining the bound PastOrderModel with
 * the member's balance display mode. Both inputs are found by type in the multi-binding values.
 * The output text comes from the PriceFormattedText and PointsFormattedText format properties set
 * on the converter.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using global::Xamarin.CommunityToolkit.Extensions.Internals;
    using SolbeLio.CoreModule.Enums;
    using SolbeLio.CoreModule.Models;

    public class PastOrderToPricePointsTextConverter : MultiValueConverterExtension, global::Xamarin.Forms.IMultiValueConverter
    {
        #region Properties

        /// <summary>
        /// Format with one placeholder, filled with the order total when no points were spent.
        /// </summary>
        public string PriceFormattedText { get; set; }

        /// <summary>
        /// Format with one placeholder, filled with the spent points or their money equivalent.
        /// </summary>
        public string PointsFormattedText { get; set; }

        #endregion

        #region IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var pastOrder = values?.OfType<PastOrderModel>().FirstOrDefault();
            if (pastOrder is null)
            {
                return null;
            }

            var memberBalance = values?.OfType<SolbeLioMemberBalanceModel>()
               .FirstOrDefault();
            if (memberBalance is null)
            {
                // Both inputs are needed, so if either is missing the result is null and no text
                // is shown.
                return null;
            }

            var pointsBalance = pastOrder.OnlineOrder.PointsRedemptionSummary;
            // A null summary or a total of zero falls through to the money price, since a lifted
            // comparison with null is false.
            if (pointsBalance?.PointsSpentTotal > 0)
            {
                // Display mode Points shows the spent points, such as 500. Any other mode shows
                // the summary's money equivalent, still through PointsFormattedText.
                var pointsPriceValue = memberBalance.CardBalanceDisplayMode == BalanceDisplayMode.Points
                    ? pastOrder.OnlineOrder.PointsRedemptionSummary.PointsSpentTotal
                    : pastOrder.OnlineOrder.PointsRedemptionSummary.MoneyEquivalentTotal;
                return string.Format(
                    PointsFormattedText,
                    pointsPriceValue);
            }

            return string.Format(
                PriceFormattedText,
                pastOrder.Total);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("One way converter");
        }

        #endregion
    }
}
