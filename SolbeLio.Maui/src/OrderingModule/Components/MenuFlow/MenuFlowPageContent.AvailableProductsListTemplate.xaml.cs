/*
 * Builds a template: a padded vertical stack listing PageModel.AvailableProducts, each item drawn
 * by the product template.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowPageContent
{
	private DataTemplate CreateAvailableProductsTemplate()
	{
		return new DataTemplate(() =>
		{
			var productsLayout = new VerticalStackLayout
			{
				Spacing = 21,
				Padding = new Thickness(20, 9, 20, 0)
			};

			// The source is this control, so the path ignores the layout's binding context.
			productsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("PageModel.AvailableProducts", source: this));
			BindableLayout.SetItemTemplate(productsLayout, CreateProductTemplate());

			return productsLayout;
		});
	}
}
