// Stand-in for CommunityToolkit.Maui: negates a bool, both ways.
using System.Globalization;
using CommunityToolkit.Maui.Extensions;

namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// True becomes false and false becomes true; anything that is not true counts as false.
/// </summary>
[AcceptEmptyServiceProvider]
public class InvertedBoolConverter : ValueConverterExtension, ICommunityToolkitValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value is not true;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => value is not true;
}
