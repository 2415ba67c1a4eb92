/*
 * Builds a data template whose every instantiation creates a wrapping, column-direction flex
 * layout with one child per available product, each child made from the supplied product template.
 */
using BusinessLogic.Core.Models.MenuFlow;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using System.Runtime.CompilerServices;
using SolbeLio.OrderingModule.Services;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowPageContent
{
    private DataTemplate CreateAvailableProductsTemplate(DataTemplate productTemplate)
    {
        // The factory runs on each instantiation, so every use gets its own layout and binding.
        return new DataTemplate(() =>
        {
            var productsLayout = new FlexLayout
            {
                Margin = new Thickness(17, 9, 0, 20),
                VerticalOptions = LayoutOptions.Start,
                AlignContent = FlexAlignContent.End,
                AlignItems = FlexAlignItems.Start,
                Direction = FlexDirection.Column,
                JustifyContent = FlexJustify.End,
                Wrap = FlexWrap.Wrap
            };

            // Source is this page content, so the path ignores the layout's inherited binding
            // context.
            productsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("PageModel.AvailableProducts", source: this));
            BindableLayout.SetItemTemplate(productsLayout, productTemplate);

            return productsLayout;
        });
    }
}
