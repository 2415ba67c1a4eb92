using System.Reflection;

namespace MITAREL.Agnostics.Extensions;

public static class EnumExtensions
{
    /// <summary>
    /// The attribute of the given type set on the enum value, or null.
    /// </summary>
    public static TAttribute? GetEnumValueAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
        => value.GetType().GetField(value.ToString())?.GetCustomAttribute<TAttribute>();
}
