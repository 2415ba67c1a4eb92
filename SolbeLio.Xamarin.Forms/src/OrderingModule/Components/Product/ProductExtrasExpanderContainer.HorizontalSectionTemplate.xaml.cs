/*
 * Builds the template for one extras section as a horizontally scrolling row, whose items come
 * from the section's Ingredients and are drawn by the ingredient template.
 */
using BusinessLogic.Core.Models.Product;
using NORRATEC.Framework.Forms;
using System.Diagnostics.CodeAnalysis;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.Xamarin.Forms.Resources.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    [SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling",
        Justification = "Refactor later")]
    public partial class ProductExtrasExpanderContainer : ContentView
    {
		private DataTemplate CreateExtraSectionTemplate()
		{
			// The factory runs once for each rendered section, so every section gets its own
			// layout and scroll view.
			return new DataTemplate(() =>
			{
				var ingredientsLayout = new StackLayout
				{
					Margin = new Thickness(20, 13, 20, 0),
					Orientation = StackOrientation.Horizontal
				};
				// The path is resolved against each section's binding context, which must expose
				// Ingredients.
				ingredientsLayout.SetBinding(BindableLayout.ItemsSourceProperty,
					nameof(SolbeLioProductExtraSection.Ingredients));
				BindableLayout.SetItemTemplate(ingredientsLayout, CreateExtraIngredientTemplate());

				return new ScrollView
				{
					Orientation = ScrollOrientation.Horizontal,
					Content = ingredientsLayout
				};
			});
		}
	}
}
