/*
 * Builds the horizontally scrolling row of available products for the menu flow page content. The
 * constructor loads the markup, and CreateAvailableProductsView returns a collection view whose
 * items come from this control's PageModel.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Core.EventBus;
using NORRATEC.Mvvm.Maui;
using BusinessLogic.Core.Models;
using BusinessLogic.Core.Models.MenuFlow;
using BusinessLogic.Interfaces.MenuFlow.Controllers;
using BusinessLogic.Interfaces.MenuFlow.EventBus;
using NORRATEC.UI.Mobile.Components.Common;
using SkiaSharp;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.Maui.OrderingModule.Components.PickProductsFlowPage;
using SolbeLio.Maui.OrderingModule.Services;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowPageContent : ContentView
{
    #region Constructors

    public MenuFlowPageContent()
    {
        // Loads the XAML markup, so it must run before any code touches elements declared there.
        InitializeComponent();
    }

    #endregion

    #region Layout

    private View CreateAvailableProductsView()
    {
        var availableProductsView = new CustomCollectionView
        {
            HeightRequest = 69d,
            Padding = new Thickness(20d, 0d)
        };

        // The source is this control, so the path resolves through its PageModel property at
        // runtime.
        availableProductsView.SetBinding(
            ItemsView.ItemsSourceProperty,
            new Binding("PageModel.AvailableProducts", source: this));

        // A horizontal linear layout, combined with the fixed 69 height, keeps the products in a
        // single scrolling row.
        availableProductsView.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal)
        {
            ItemSpacing = 8d
        };

        return availableProductsView;
    }

    #endregion
}
