using System.Collections;
using System.Runtime.CompilerServices;

namespace MITAREL.Agnostics.Abstractions.Extensions;

public static class ObjectExtensions
{
    /// <summary>
    /// Throws when the value is null and otherwise returns it, so the call can be chained inline.
    /// </summary>
    public static T Guard<T>(this T value, [CallerArgumentExpression(nameof(value))] string? paramName = null,
        string? message = null)
    {
        if (value is null)
        {
            throw new ArgumentNullException(paramName, message ?? "Value cannot be null.");
        }

        return value;
    }

    /// <summary>
    /// Throws when the value is null or does not meet the condition, and otherwise returns it.
    /// </summary>
    public static T Guard<T>(this T value, Func<T, bool> condition, string paramName, string? message = null)
    {
        _ = condition ?? throw new ArgumentNullException(nameof(condition));
        value.Guard(paramName, message);

        if (!condition(value))
        {
            throw new ArgumentException(message ?? "Precondition not met.", paramName);
        }

        return value;
    }

    /// <summary>
    /// Null, an empty string and a sequence without elements are empty; any other value is not.
    /// </summary>
    public static bool IsNullOrEmpty<T>(this T? data)
    {
        switch (data)
        {
            case null:
                return true;
            case string text:
                return text.Length == 0;
            case ICollection collection:
                return collection.Count == 0;
            case IEnumerable enumerable:
                var enumerator = enumerable.GetEnumerator();
                try
                {
                    return !enumerator.MoveNext();
                }
                finally
                {
                    (enumerator as IDisposable)?.Dispose();
                }
            default:
                return false;
        }
    }
}
