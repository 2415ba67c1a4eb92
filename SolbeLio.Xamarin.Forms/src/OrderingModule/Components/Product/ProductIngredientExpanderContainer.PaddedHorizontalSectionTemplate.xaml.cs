using SolbeLio.Xamarin.Forms;
using SolbeLio.OrderingModule.Models.Product;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
	public partial class ProductIngredientExpanderContainer : ContentView
	{
		/// <summary>
		/// Builds the template for one product section; each instance binds against a
		/// SolbeLioProductSection context, so ingredient items inherit it.
		/// </summary>
		private DataTemplate CreatePaddedSectionIngredientsTemplate()
		{
			return new DataTemplate(() =>
			{
				// Horizontal so ingredients sit in one row; the ScrollView below lets it exceed
				// screen width.
				var ingredientsLayout = new StackLayout
				{
					Spacing = 8,
					Padding = new Thickness(20, 0),
					Orientation = StackOrientation.Horizontal
				};
				ingredientsLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(SolbeLioProductSection.Ingredients));
				// Each ingredient gets a fresh template instance per section.
				BindableLayout.SetItemTemplate(ingredientsLayout, CreateIngredientTemplate());

				return new ScrollView
				{
					Orientation = ScrollOrientation.Horizontal,
					Content = ingredientsLayout
				};
			});
		}
	} 
}
