/*
 * Reports whether an energy model has something to show, and null input gives false.
 */
using System.Globalization;
using ApiService.DTO.Energy;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class EnergyModelIsNotEmptyConverter : BaseConverterOneWay<EnergyModel, bool>
{
    public override bool DefaultConvertReturnValue { get; set; } = false;

    /// <summary>
    /// True only when a unit is set and either end is above zero. For example, Unit set with
    /// MinEnergy 0 and MaxEnergy 250 gives true, while any values without a unit give false.
    /// </summary>
    public override bool ConvertFrom(EnergyModel? value, CultureInfo culture) =>
        value is { Unit: not null, MaxEnergy: > 0 } or { Unit: not null, MinEnergy: > 0 };
}
