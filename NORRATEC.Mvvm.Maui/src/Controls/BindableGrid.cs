/*
 * Rebuilds the whole grid from scratch whenever ItemsSource or ItemTemplate is set, or an
 * observable source raises CollectionChanged of any kind. Populate clears every child and row
 * definition, then lays the items out, taking the number of ColumnDefinitions as the column count.
 * When ItemsSource is replaced, the change subscription moves from the old collection to the new
 * one.
 */
using System.Collections;
using System.Collections.Specialized;

namespace NORRATEC.Mvvm.Maui.Controls;

/// <summary>
/// Grid that shows one view per item of ItemsSource, made from ItemTemplate: items fill the grid's
/// columns left to right, row after row, and rows are added as needed.
/// </summary>
public class BindableGrid : Grid
{
    public static readonly BindableProperty ItemsSourceProperty =
        BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(BindableGrid),
            propertyChanged: (bindable, oldValue, newValue) => ((BindableGrid)bindable).OnItemsSourceChanged(oldValue as IEnumerable, newValue as IEnumerable));

    public static readonly BindableProperty ItemTemplateProperty =
        BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(BindableGrid),
            propertyChanged: (bindable, _, _) => ((BindableGrid)bindable).Populate());

    public IEnumerable? ItemsSource
    {
        get => (IEnumerable?)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public DataTemplate? ItemTemplate
    {
        get => (DataTemplate?)GetValue(ItemTemplateProperty);
        set => SetValue(ItemTemplateProperty, value);
    }

    /// <summary>
    /// The old collection is unsubscribed first so that a replaced source stops rebuilding this
    /// grid on its later changes.
    /// </summary>
    private void OnItemsSourceChanged(IEnumerable? oldItems, IEnumerable? newItems)
    {
        if (oldItems is INotifyCollectionChanged oldCollection)
        {
            oldCollection.CollectionChanged -= OnItemsCollectionChanged;
        }

        if (newItems is INotifyCollectionChanged newCollection)
        {
            newCollection.CollectionChanged += OnItemsCollectionChanged;
        }

        Populate();
    }

    private void OnItemsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e) => Populate();

    private void Populate()
    {
        // This discards any row definitions set by hand as well; the loop adds Auto rows back only
        // as the items need them.
        Children.Clear();
        RowDefinitions.Clear();

        if (ItemsSource is null || ItemTemplate is null)
        {
            return;
        }

        // With no column definitions everything goes in one column. Example: 3 columns and 7 items
        // give rows 0,0,0,1,1,1,2 and columns 0,1,2,0,1,2,0, which makes three Auto rows.
        var columns = Math.Max(1, ColumnDefinitions.Count);
        var index = 0;
        foreach (var item in ItemsSource)
        {
            // A DataTemplateSelector picks a template for each item; any other template is used
            // for every item.
            var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
            // Content that is not a View is skipped without advancing index, so the next item
            // takes that cell.
            if (template.CreateContent() is not View view)
            {
                continue;
            }

            view.BindingContext = item;
            var row = index / columns;
            // index grows by one each time, so row reaches RowDefinitions.Count exactly when a new
            // row starts.
            if (row == RowDefinitions.Count)
            {
                RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            }

            this.Add(view, index % columns, row);
            index++;
        }
    }
}
