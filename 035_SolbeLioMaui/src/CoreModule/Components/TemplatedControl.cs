namespace SolbeLio.Maui.CoreModule.Components;

/// <summary>
/// Shows one Item through ItemTemplate, the way a list shows each of its items: a template
/// selector picks the template for the item, and the view made from it gets the item as its
/// binding context. A new item or template makes the view again.
/// </summary>
public class TemplatedControl : ContentView
{
    public static readonly BindableProperty ItemProperty =
        BindableProperty.Create(nameof(Item), typeof(object), typeof(TemplatedControl),
            propertyChanged: (bindable, _, _) => ((TemplatedControl)bindable).UpdateContent());

    public static readonly BindableProperty ItemTemplateProperty =
        BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(TemplatedControl),
            propertyChanged: (bindable, _, _) => ((TemplatedControl)bindable).UpdateContent());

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

    private void UpdateContent()
    {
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
