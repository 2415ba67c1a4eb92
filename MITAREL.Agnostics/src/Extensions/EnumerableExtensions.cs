namespace MITAREL.Agnostics.Extensions;

public static class EnumerableExtensions
{
    /// <summary>
    /// Copies the items into a new read-only list; a null sequence gives an empty list.
    /// </summary>
    public static IReadOnlyList<T> ToReadOnlyList<T>(this IEnumerable<T>? items)
        => (items ?? Enumerable.Empty<T>()).ToList().AsReadOnly();
}
