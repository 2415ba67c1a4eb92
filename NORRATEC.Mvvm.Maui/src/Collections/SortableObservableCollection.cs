namespace NORRATEC.Mvvm.Maui.Collections;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

/// <summary>
/// Expands the <see cref="ObservableCollection{T}"/> class to implement <see cref="SortBy"/> methods
/// </summary>
/// <inheritdoc />
public class SortableObservableCollection<T> : ObservableCollection<T>
{
    /// <summary>
    /// Sorts the observable collection using the given key selector
    /// and the default <see cref="System.Collections.Generic.Comparer{T}" />.
    /// </summary>
    public void SortBy<TKey>(System.Func<T, TKey> selector) => 
        ApplySort(this.Items.OrderBy(selector));

    /// <summary>
    /// Sorts the observable collection using the given key selector
    /// and the given <see cref="IComparer{T}" />.
    /// </summary>
    public void SortBy<TKey>(System.Func<T, TKey> selector, IComparer<TKey> comparer) =>
        ApplySort(this.Items.OrderBy(selector, comparer));

    /// <summary>
    /// Sorts the observable collection in descending order using the given key selector
    /// and the default <see cref="System.Collections.Generic.Comparer{T}"> comparer </see>.
    /// </summary>
    public void SortByDescending<TKey>(System.Func<T, TKey> selector) =>
        ApplySort(this.Items.OrderByDescending(selector));

    private void ApplySort(IEnumerable<T> sortedItems)
    {
        // Materialized once, so each target index comes from a fixed sorted order.
        var itemsList = sortedItems.ToList();

        for (var i = 0; i < itemsList.Count; i++)
        {
            // Moving items one by one keeps the same instances and raises Move notifications
            // instead of a Reset. The search starts at the target index, past the already placed items.
            var oldIndex = i;
            while (!EqualityComparer<T>.Default.Equals(this[oldIndex], itemsList[i]))
            {
                oldIndex++;
            }

            Move(oldIndex, i);
        }
    }
}
