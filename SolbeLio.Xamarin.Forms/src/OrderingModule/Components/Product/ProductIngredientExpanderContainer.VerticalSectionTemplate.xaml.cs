/*
 * Builds the vertical ingredients section template: a padded stack that creates one child per item
 * in the binding context's Ingredients collection.
 */
using SolbeLio.OrderingModule.Models.Product;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product {
	public partial class ProductIngredientExpanderContainer : ContentView {
		private DataTemplate CreateVerticalSectionIngredientsTemplate() {
			return new DataTemplate(() => {
				var ingredientsLayout = new StackLayout {
					Spacing = 21d,
					Margin = new Thickness(20d, 0d)
				};
				ingredientsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Ingredients"));
				// Called inside the factory, so each template instance gets its own item template.
				BindableLayout.SetItemTemplate(ingredientsLayout, CreateIngredientItemTemplate());
				return ingredientsLayout;
			});
		}
	}
}
