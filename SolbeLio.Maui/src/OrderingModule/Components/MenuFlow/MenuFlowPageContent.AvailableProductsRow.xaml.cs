/*
 * Builds the horizontally scrolling row of available product tiles for the menu flow page, sizing
 * it from the shared style and filling it by binding to the page model's product list.
 */
using System.Windows.Input;
using CommunityToolkit.Maui.Behaviors;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using BusinessLogic.Core.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.CoreModule.Toolbox;
using Microsoft.Maui.Graphics;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using SolbeLio.Maui.CommonModule.Components;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow
{
    public partial class MenuFlowPageContent : ContentView
    {
        private View CreateAvailableProductsView()
        {
            var style = SolbeLio.Maui.CoreModule.Toolbox.Styles.MenuFlowPageContent;

            var productsView = new CustomCollectionView
            {
                Margin = new Thickness(0, 0, 0, 20),
                Padding = new Thickness(20, 0),
                ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal)
                {
                    ItemSpacing = 8
                },
                ItemTemplate = CreateProductTileTemplate()
            };

            // OneTime reads the tile height from the style once, when the binding is applied, so
            // later changes to that style value don't resize the row.
            productsView.SetBinding(
                VisualElement.HeightRequestProperty,
                new Binding("NarrowTilesWithPicSingleRowTileHeight", BindingMode.OneTime, source: style));
            // The path starts at this view rather than at the binding context, so it resolves
            // through this view's PageModel property.
            productsView.SetBinding(
                ItemsView.ItemsSourceProperty,
                new Binding("PageModel.AvailableProducts", source: this));

            return productsView;
        }
    }
}
