using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.ListView;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductIngredientExpanderContainer : ContentView, IDisposable
{
    private View LoadIngredientsListView()
    {
        // With horizontal orientation, ItemSize sets each ingredient's width.
        var listView = new SfListView
        {
            HeightRequest = 180,
            Margin = new Thickness(20, 13, 20, 0),
            ItemSize = 92,
            ItemSpacing = new Thickness(0, 0, 8, 8),
            Orientation = ItemsLayoutOrientation.Horizontal,
            SelectionMode = Syncfusion.Maui.ListView.SelectionMode.Multiple,
        };
        // The path resolves against the inherited BindingContext, which must expose Ingredients,
        // such as a SolbeLioProductSection; otherwise the strip shows nothing.
        listView.SetBinding(SfListView.ItemsSourceProperty, nameof(SolbeLioProductSection.Ingredients));
        listView.ItemTemplate = CreateProductIngredientTileTemplate();
        return listView;
    }
}
