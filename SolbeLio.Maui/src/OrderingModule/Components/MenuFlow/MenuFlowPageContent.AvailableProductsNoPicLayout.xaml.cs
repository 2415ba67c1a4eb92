/*
 * Builds the padded vertical stack that lists available products, filled by binding to the page
 * model's product collection.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowPageContent : ContentView
{
    private VerticalStackLayout CreateAvailableProductsLayout()
    {
        var availableProductsLayout = new VerticalStackLayout
        {
            Spacing = 21d,
            Padding = new Thickness(20d, 9d, 20d, 20d)
        };

        // The source is this view rather than its BindingContext, so the path resolves through the
        // view's own PageModel property.
        availableProductsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("PageModel.AvailableProducts", source: this));
        // The no-picture row template builds each row.
        BindableLayout.SetItemTemplate(availableProductsLayout, CreateProductListNoPicTemplate());

        return availableProductsLayout;
    }
}
