/*
 * Shows a past order's cost. Orders that spent points show the points total, or its money
 * equivalent depending on the member's balance display mode, through PointsFormattedText. Other
 * orders show the order total through PriceFormattedText. Both a past order and a member balance
 * must be among the bound values.
 */
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class PastOrderToPricePointsTextConverter : MultiValueConverterExtension, ICommunityToolkitMultiValueConverter
{
    /// <summary>
    /// Format strings set on the converter instance, with the value filling the first placeholder.
    /// </summary>
    public string? PriceFormattedText { get; set; }
    public string? PointsFormattedText { get; set; }
    
    public object? Convert(object?[]? values, Type targetType, object? parameter, CultureInfo culture)
    {
        PastOrderModel? pastOrder = values?.OfType<PastOrderModel>().FirstOrDefault();
        if (pastOrder == null)
        {
            return null;
        }
            
        SolbeLioMemberBalanceModel? memberBalance = values?.OfType<SolbeLioMemberBalanceModel>().FirstOrDefault();
        if (memberBalance == null)
        {
            // Without a balance nothing is returned, even for orders paid with money.
            return null;
        }

        // Order paid by points
        if (pastOrder.OnlineOrder.PointsRedemptionSummary?.PointsSpentTotal > 0) 
        {
            // A null summary or a zero PointsSpentTotal skips this branch. Outside Points mode the
            // money equivalent is shown, for example 5 instead of 500 points, still through
            // PointsFormattedText.
            decimal points = memberBalance.CardBalanceDisplayMode == BalanceDisplayMode.Points
                ? pastOrder.OnlineOrder.PointsRedemptionSummary.PointsSpentTotal
                : pastOrder.OnlineOrder.PointsRedemptionSummary.MoneyEquivalentTotal;
            
            return string.Format(PointsFormattedText, points);
        }
        
        // Order paid by money
        return string.Format(PriceFormattedText, pastOrder.Total);
    }

    public object?[]? ConvertBack(object? value, Type?[] targetTypes, object? parameter, CultureInfo culture) =>
        throw new NotImplementedException("One way converter");
}
