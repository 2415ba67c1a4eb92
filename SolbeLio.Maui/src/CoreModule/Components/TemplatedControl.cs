using System.Reactive.Linq;

namespace SolbeLio.Maui.CoreModule.Components;

/// <summary>
/// Shows one Item through ItemTemplate, the way a list shows each of its items: a template
/// selector picks the template for the item, and the view made from it gets the item as its
/// binding context. A new item or template makes the view again. A lazy control makes no view
/// until TryLoadContent is first called (a folded section loads when opened).
/// </summary>
public class TemplatedControl : ContentView
{
    public static readonly BindableProperty ItemProperty =
        BindableProperty.Create(nameof(Item), typeof(object), typeof(TemplatedControl),
            propertyChanged: (bindable, _, _) => ((TemplatedControl)bindable).UpdateContent());

    public static readonly BindableProperty ItemTemplateProperty =
        BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(TemplatedControl),
            propertyChanged: (bindable, _, _) => ((TemplatedControl)bindable).UpdateContent());

    private bool _isLoadRequested;

    /// <summary>
    /// Each new size of the control.
    /// </summary>
    public IObservable<Size> SizeObservable => Observable
        .FromEventPattern<EventHandler, EventArgs>(handler => SizeChanged += handler, handler => SizeChanged -= handler)
        .Select(_ => new Size(Width, Height));

    public bool IsLazy { get; set; }

    public object? Item
    {
        get => GetValue(ItemProperty);
        set => SetValue(ItemProperty, value);
    }

    public DataTemplate? ItemTemplate
    {
        get => (DataTemplate?)GetValue(ItemTemplateProperty);
        set => SetValue(ItemTemplateProperty, value);
    }

    /// <summary>
    /// Makes the view now if a lazy control has not made it yet; later changes make it again as
    /// usual.
    /// </summary>
    public void TryLoadContent()
    {
        if (_isLoadRequested)
        {
            return;
        }

        _isLoadRequested = true;
        UpdateContent();
    }

    private void UpdateContent()
    {
        if (IsLazy && !_isLoadRequested)
        {
            return;
        }

        var template = ItemTemplate is DataTemplateSelector selector
            ? Item is null ? null : selector.SelectTemplate(Item, this)
            : ItemTemplate;

        if (template?.CreateContent() is not View view)
        {
            Content = null;
            return;
        }

        view.BindingContext = Item;
        Content = view;
    }
}
