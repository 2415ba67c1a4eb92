// Stand-in for CommunityToolkit.Maui: picks one of two objects by a bool.
using System.Globalization;
using CommunityToolkit.Maui.Extensions;

namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// True gives TrueObject; false, and anything that is not a bool, gives FalseObject.
/// </summary>
[AcceptEmptyServiceProvider]
public class BoolToObjectConverter : ValueConverterExtension, ICommunityToolkitValueConverter
{
    public object? TrueObject { get; set; }

    public object? FalseObject { get; set; }

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        value is true ? TrueObject : FalseObject;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        Equals(value, TrueObject);
}
