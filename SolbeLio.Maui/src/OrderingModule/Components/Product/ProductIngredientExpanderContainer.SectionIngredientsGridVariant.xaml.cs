/*
 * Builds a three-column, multi-select grid of a product section's ingredients, bound to the
 * inherited data context and drawn by the item template factory.
 */
using BusinessLogic.Core.Models.Product;
using SolbeLio.OrderingModule.Delegates.Product;
using MITAREL.Common.Abstractions.Delegates;
using MITAREL.Common.Abstractions.Extensions;
using SolbeLio.OrderingModule.Models.Product;
using Syncfusion.Maui.ListView;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductIngredientExpanderContainer : ContentView, IDisposable
{
    public ProductIngredientExpanderContainer()
    {
        InitializeComponent();
    }

    private View CreateSectionIngredientsView()
    {
        // Scrolling is off, so the grid shows every item and leaves scrolling to its container;
        // with SpanCount 3, seven ingredients fill three rows, the last holding one item, and
        // ItemSpacing adds 8 only to each item's right and bottom edges.
        var ingredientsListView = new SfListView
        {
            Margin = new Thickness(20, 13, 20, 0),
            VerticalOptions = LayoutOptions.StartAndExpand,
            IsScrollingEnabled = false,
            ItemSize = 180,
            ItemSpacing = new Thickness(0, 0, 8, 8),
            SelectionMode = Syncfusion.Maui.ListView.SelectionMode.Multiple,
            ItemsLayout = new Syncfusion.Maui.ListView.GridLayout { SpanCount = 3 },
            ItemTemplate = new DataTemplate(CreateIngredientItemView)
        };

        // The path resolves against this view's inherited BindingContext, so the view only fills
        // when that context is a SolbeLioProductSection.
        ingredientsListView.SetBinding(SfListView.ItemsSourceProperty, new Binding(nameof(SolbeLioProductSection.Ingredients)));

        // The list is returned unparented, so the caller decides where it sits.
        return ingredientsListView;
    }
}
