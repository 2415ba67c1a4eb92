// Stand-in for CommunityToolkit.Maui: evaluates the arithmetic expression in the converter parameter.
using System.Globalization;
using CommunityToolkit.Maui.Extensions;

namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// The parameter is an expression such as "x0 - x1" over the bound values x0, x1, ... with
/// + - * /, unary minus, parentheses and numbers. The result is a double; a null value gives null.
/// </summary>
[AcceptEmptyServiceProvider]
public class MultiMathExpressionConverter : MultiValueConverterExtension, ICommunityToolkitMultiValueConverter
{
    public object? Convert(object?[]? values, Type targetType, object? parameter, CultureInfo culture)
    {
        if (parameter is not string expression)
        {
            throw new ArgumentException("The converter parameter must be the expression.", nameof(parameter));
        }

        if (values is null || values.Any(value => value is null))
        {
            return null;
        }

        var variables = values.Select(value => System.Convert.ToDouble(value, culture)).ToArray();

        return new MathExpression(expression, variables).Evaluate();
    }

    public object?[] ConvertBack(object? value, Type[] targetTypes, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException($"{nameof(MultiMathExpressionConverter)} is a one-way converter.");
}
