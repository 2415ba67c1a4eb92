// Stand-in for Syncfusion.Maui.ListView: a list that shows one templated view per item.
using System.Collections;
using Microsoft.Maui.Layouts;

namespace Syncfusion.Maui.ListView;

/// <summary>
/// Creates a view from ItemTemplate for each item of ItemsSource and follows changes of an
/// observable source. Items are stacked along Orientation, or with a GridLayout as ItemsLayout
/// wrapped into rows of SpanCount equal columns. ItemSize is each item's extent along the
/// orientation (its height when vertical), ItemSpacing the margin around each item; with
/// IsScrollingEnabled the items sit in a scroll view.
/// </summary>
public class SfListView : ContentView
{
    public static readonly BindableProperty ItemsSourceProperty =
        BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView),
            propertyChanged: (bindable, _, _) => ((SfListView)bindable).Rebuild());

    public static readonly BindableProperty ItemTemplateProperty =
        BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView),
            propertyChanged: (bindable, _, _) => ((SfListView)bindable).Rebuild());

    private double _itemSize = -1;
    private Thickness _itemSpacing;
    private GridLayout? _itemsLayout;
    private ItemsLayoutOrientation _orientation = ItemsLayoutOrientation.Vertical;
    private bool _isScrollingEnabled = true;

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

    public double ItemSize
    {
        get => _itemSize;
        set => Set(ref _itemSize, value);
    }

    public Thickness ItemSpacing
    {
        get => _itemSpacing;
        set => Set(ref _itemSpacing, value);
    }

    public GridLayout? ItemsLayout
    {
        get => _itemsLayout;
        set => Set(ref _itemsLayout, value);
    }

    public ItemsLayoutOrientation Orientation
    {
        get => _orientation;
        set => Set(ref _orientation, value);
    }

    public bool IsScrollingEnabled
    {
        get => _isScrollingEnabled;
        set => Set(ref _isScrollingEnabled, value);
    }

    /// <summary>
    /// Selection is kept by the item views themselves; the list only records the mode.
    /// </summary>
    public SelectionMode SelectionMode { get; set; }

    private void Set<T>(ref T field, T value)
    {
        field = value;
        Rebuild();
    }

    private void Rebuild()
    {
        var isHorizontal = Orientation == ItemsLayoutOrientation.Horizontal;
        Layout itemsHost = ItemsLayout is not null
            ? new FlexLayout { Direction = isHorizontal ? FlexDirection.Column : FlexDirection.Row, Wrap = FlexWrap.Wrap }
            : isHorizontal ? new HorizontalStackLayout() : new VerticalStackLayout();

        itemsHost.ChildAdded += (_, args) => ShapeItem((View)args.Element, isHorizontal);
        BindableLayout.SetItemTemplate(itemsHost, ItemTemplate);
        BindableLayout.SetItemsSource(itemsHost, ItemsSource);

        Content = IsScrollingEnabled
            ? new ScrollView { Orientation = isHorizontal ? ScrollOrientation.Horizontal : ScrollOrientation.Vertical, Content = itemsHost }
            : itemsHost;
    }

    private void ShapeItem(View item, bool isHorizontal)
    {
        item.Margin = ItemSpacing;

        if (ItemSize > 0)
        {
            if (isHorizontal)
            {
                item.WidthRequest = ItemSize;
            }
            else
            {
                item.HeightRequest = ItemSize;
            }
        }

        if (ItemsLayout is { SpanCount: > 0 } grid)
        {
            FlexLayout.SetBasis(item, new FlexBasis(1f / grid.SpanCount, true));
        }
    }
}
