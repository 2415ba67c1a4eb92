using System.ComponentModel;
using System.Reflection;

namespace MITAREL.Agnostics.Extensions;

public static class EnumExtensions
{
    /// <summary>
    /// The attribute of the given type set on the enum value, or null.
    /// </summary>
    public static TAttribute? GetEnumValueAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
        => value.GetType().GetField(value.ToString())?.GetCustomAttribute<TAttribute>();

    /// <summary>
    /// Every value the enum declares, in declaration order.
    /// </summary>
    public static IEnumerable<T> GetEnumValues<T>() where T : struct, Enum
        => Enum.GetValues<T>();

    /// <summary>
    /// The text of the value's [Description], or null when it has none.
    /// </summary>
    public static string? GetEnumValueDescription(this Enum value)
        => value.GetEnumValueAttribute<DescriptionAttribute>()?.Description;
}
