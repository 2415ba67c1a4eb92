using System.Globalization;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class IsNullOrGreaterThanConverter : BaseConverterOneWay<object?, bool>
{
    public int CompareValue { get; set; }
    
    public override bool DefaultConvertReturnValue { get; set; } = false;

    /// <summary>
    /// Boxed int and double values (a count, a view's opacity) are compared. Long, decimal or string
    /// inputs always give false, even when numerically larger than CompareValue.
    /// </summary>
    public override bool ConvertFrom(object? value, CultureInfo culture) =>
        value switch
        {
            null => true,
            int number => number > CompareValue,
            double number => number > CompareValue,
            _ => false
        };
}
