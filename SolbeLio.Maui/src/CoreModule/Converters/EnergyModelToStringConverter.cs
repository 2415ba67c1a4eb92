/*
 * Formats an energy model as kilojoule or calorie text, choosing a range format when the two ends
 * differ and a single-value format otherwise. A missing unit, or a unit other than these two,
 * returns DefaultConvertReturnValue.
 */
using System.Globalization;
using ApiService.DTO.Energy;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class EnergyModelToStringConverter : BaseConverterOneWay<EnergyModel, string>
{
    public override string? DefaultConvertReturnValue { get; set; }

    public override string? ConvertFrom(EnergyModel? value, CultureInfo culture)
    {
        if (value?.Unit == null)
        {
            return DefaultConvertReturnValue;
        }

        // Kilojoules
        if (value.Unit == EnergyConversionTypeEnum.Kilojoules)
        {
            // Range value
            if (value.MaxEnergy is > 0 && value.MinEnergy.HasValue && (int)value.MaxEnergy != (int)value.MinEnergy)
            {
                // A range needs MaxEnergy above zero, a MinEnergy, and ends that differ after
                // truncation to int. For example, 120.4 and 120.9 both truncate to 120, so the
                // single format is used with MinEnergy, falling back to MaxEnergy when MinEnergy
                // is null.
                return string.Format(TextResources.KilojoulesRangeFormattedText,
                                     value.MinEnergy,
                                     value.MaxEnergy);
            }
            
            // Single value
            return string.Format(TextResources.KilojoulesFormattedText,
                                 value.MinEnergy ?? value.MaxEnergy);
        }

        // Kilocalories
        if (value.Unit == EnergyConversionTypeEnum.Calories)
        {
            // Range value
            if (value.MaxEnergy is > 0 && value.MinEnergy.HasValue && (int)value.MaxEnergy != (int)value.MinEnergy)
            {
                // Follows the same range and single-value rule as the kilojoule branch, but with
                // the calorie formats.
                return string.Format(TextResources.CaloriesRangeFormattedText,
                                     value.MinEnergy,
                                     value.MaxEnergy);
            }
            
            // Single value
            return string.Format(TextResources.CaloriesFormattedText,
                                 value.MinEnergy ?? value.MaxEnergy);
        }

        // Reached for any unit other than Kilojoules and Calories.
        return DefaultConvertReturnValue;
    }
}
