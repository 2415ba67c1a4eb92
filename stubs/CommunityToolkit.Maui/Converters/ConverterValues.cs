// Stand-in for CommunityToolkit.Maui: value checks shared by the converters.
using System.Collections;

namespace CommunityToolkit.Maui.Converters;

internal static class ConverterValues
{
    /// <summary>
    /// True when the value is a T, or is null and T can hold null.
    /// </summary>
    public static bool TryCast<T>(object? value, out T result)
    {
        switch (value)
        {
            case T typed:
                result = typed;
                return true;
            case null when default(T) is null:
                result = default!;
                return true;
            default:
                result = default!;
                return false;
        }
    }

    /// <summary>
    /// Null and empty sequences are empty; a value that is no sequence is not.
    /// </summary>
    public static bool IsNullOrEmptyList(object? value) => value switch
    {
        null => true,
        IEnumerable enumerable => !enumerable.GetEnumerator().MoveNext(),
        _ => false
    };
}
