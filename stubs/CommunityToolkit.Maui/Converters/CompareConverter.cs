// Stand-in for CommunityToolkit.Maui: compares the value with ComparingValue.
using System.Globalization;

namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// Gives the result of "value ComparisonOperator ComparingValue". Where the two are different
/// convertible types (an int against a decimal, say), ComparingValue is converted to the value's
/// type first. A null value, or one that cannot be compared, gives false.
/// </summary>
[AcceptEmptyServiceProvider]
public class CompareConverter : BaseConverterOneWay<object?, bool>
{
    public enum OperatorType
    {
        Greater
    }

    public OperatorType ComparisonOperator { get; set; }

    public IComparable? ComparingValue { get; set; }

    public override bool ConvertFrom(object? value, CultureInfo? culture)
    {
        if (value is not IComparable comparable || ComparingValue is null)
        {
            return false;
        }

        object comparingValue = ComparingValue;
        if (comparingValue.GetType() != value.GetType() && comparingValue is IConvertible && value is IConvertible)
        {
            comparingValue = System.Convert.ChangeType(comparingValue, value.GetType(), culture ?? CultureInfo.InvariantCulture);
        }

        var result = comparable.CompareTo(comparingValue);

        return ComparisonOperator switch
        {
            OperatorType.Greater => result > 0,
            _ => throw new NotSupportedException($"{ComparisonOperator} is not supported.")
        };
    }
}
