namespace MITAREL.Agnostics.Extensions;

public static class EnumerableExtensions
{
    /// <summary>
    /// Wraps one item as a sequence with exactly one element.
    /// </summary>
    public static IEnumerable<T> Yield<T>(this T item)
    {
        yield return item;
    }

    /// <summary>
    /// Copies the items into a new read-only list; a null sequence gives an empty list.
    /// </summary>
    public static IReadOnlyList<T> ToReadOnlyList<T>(this IEnumerable<T>? items)
        => (items ?? Enumerable.Empty<T>()).ToList().AsReadOnly();

    /// <summary>
    /// Converts every item; a null or empty sequence gives the default instead.
    /// </summary>
    public static IReadOnlyCollection<TResult>? ToReadOnlyCollectionOrDefault<T, TResult>(this IEnumerable<T>? items,
        Func<T, TResult> selector, IReadOnlyCollection<TResult>? defaultValue = null)
    {
        var converted = items?.Select(selector).ToList();
        return converted is null || converted.Count == 0 ? defaultValue : converted.AsReadOnly();
    }

    /// <summary>
    /// Splits the items into consecutive batches of at most batchSize items.
    /// </summary>
    public static IEnumerable<IEnumerable<T>> BatchBy<T>(this IEnumerable<T> items, int batchSize)
        => items.Chunk(batchSize);

    public static IEnumerable<T> SortBy<T, TKey>(this IEnumerable<T> items, Func<T, TKey> keySelector)
        => items.OrderBy(keySelector);

    /// <summary>
    /// Moves an item of the list to the given position; an item not in the list is left out.
    /// </summary>
    public static void Move<T>(this IList<T> list, T item, int newIndex)
    {
        var oldIndex = list.IndexOf(item);
        if (oldIndex < 0)
        {
            return;
        }

        list.RemoveAt(oldIndex);
        list.Insert(newIndex, item);
    }
}
