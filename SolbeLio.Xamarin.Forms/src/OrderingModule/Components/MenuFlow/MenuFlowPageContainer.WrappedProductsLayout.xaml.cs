/*
 * Builds a left-aligned, wrapping row of the available products, bound to the ContainerHost
 * element's PageModel.AvailableProducts and drawn with LoadAvailableProductTemplate.
 */
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
	public partial class MenuFlowPageContainer : ContentView
	{
		private object LoadAvailableProductsLayout()
		{
			var productsLayout = new FlexLayout
			{
				Margin = new Thickness(33d, 0d),
				AlignContent = FlexAlignContent.Start,
				AlignItems = FlexAlignItems.Center
			};
			// The path is resolved against the element named ContainerHost, not this view's
			// BindingContext.
			productsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("PageModel.AvailableProducts", source: FindByName("ContainerHost")));
			productsLayout.Direction = FlexDirection.Row;
			productsLayout.JustifyContent = FlexJustify.Start;
			// Wrap sends items that overflow the width to new lines.
			productsLayout.Wrap = FlexWrap.Wrap;
			BindableLayout.SetItemTemplate(productsLayout, new DataTemplate(LoadAvailableProductTemplate));
			return productsLayout;
		}
	}
}
