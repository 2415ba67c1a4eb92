// Stand-in for CommunityToolkit.Maui: combines several bool values into one.
using System.Globalization;
using CommunityToolkit.Maui.Extensions;

namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// All: every value is true; Any: at least one is; None: none is. A value that is not true counts
/// as false, and no values at all give false.
/// </summary>
[AcceptEmptyServiceProvider]
public class VariableMultiValueConverter : MultiValueConverterExtension, ICommunityToolkitMultiValueConverter
{
    public MultiBindingCondition ConditionType { get; set; }

    public object Convert(object?[]? values, Type targetType, object? parameter, CultureInfo culture)
    {
        if (values is null || values.Length == 0)
        {
            return false;
        }

        var trueCount = values.Count(value => value is true);

        return ConditionType switch
        {
            MultiBindingCondition.All => trueCount == values.Length,
            MultiBindingCondition.Any => trueCount > 0,
            MultiBindingCondition.None => trueCount == 0,
            _ => throw new NotSupportedException($"{ConditionType} is not supported.")
        };
    }

    public object?[] ConvertBack(object? value, Type[] targetTypes, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException($"{nameof(VariableMultiValueConverter)} is a one-way converter.");
}
