/*
 * Turns an optional expiry date into a tile label: empty for no date, a days-left countdown within
 * a week, and otherwise the formatted date in upper case.
 */
using CommunityToolkit.Maui.Converters;
using System;
using System.Globalization;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.RewardsModule.Converters;

[Microsoft.Maui.Controls.Xaml.AcceptEmptyServiceProvider]
public class ExpiryDateToTextConverter : BaseConverterOneWay<DateTime?, string?>
{
    public override string? DefaultConvertReturnValue { get; set; } = null;

    public string ExpText { get; set; } = TextResources.RewardItemTileExpText;
    public string ExpiresInText { get; set; } = TextResources.RewardItemTileExpiresInText;
    public string ExpDateFormat { get; set; } = TextResources.RewardItemTileExpDateFormat;

    public override string? ConvertFrom(DateTime? expired, CultureInfo culture)
    {
        if (!expired.HasValue)
            return string.Empty;

        // Days truncates toward zero against local time, so an expiry 3 days 20 hours away yields
        // 3; past dates give zero or negative counts that still take the countdown branch.
        var expiresIn = (int)(expired - DateTime.Now)?.Days;

        if (expiresIn <= 7)
        {
            return string.Format(ExpiresInText, expiresIn);
        }
        else
        {
            return string.Format(ExpText, ((DateTime)expired).ToString(ExpDateFormat).ToUpper());
        }
    }
}
