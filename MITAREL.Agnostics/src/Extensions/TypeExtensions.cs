namespace MITAREL.Agnostics.Extensions;

public static class TypeExtensions
{
    /// <summary>
    /// Whether the type is the other type or derives from it (or implements it, for an interface).
    /// </summary>
    public static bool IsOrInherits(this Type type, Type other) => other.IsAssignableFrom(type);
}
