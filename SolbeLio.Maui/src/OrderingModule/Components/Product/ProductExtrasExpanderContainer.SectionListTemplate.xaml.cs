/*
 * Builds in code a data template that shows one extra section as a padded vertical stack, with one
 * child per ingredient of that section.
 */
using BusinessLogic.Core.Models.Product;
using SolbeLio.OrderingModule.Models.Product;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ProductExtrasExpanderContainer : ContentView
{
	private DataTemplate CreateExtraSectionTemplate()
	{
		return new DataTemplate(() =>
		{
			var ingredientsLayout = new VerticalStackLayout
			{
				Spacing = 21d,
				Margin = new Thickness(20d, 0d)
			};

			// The path is resolved against each layout's binding context, which is the section
			// item it displays.
			ingredientsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(SolbeLioProductExtraSection.Ingredients)));
			// Runs inside the factory, so every section instance gets a new ingredient template.
			BindableLayout.SetItemTemplate(ingredientsLayout, CreateIngredientItemTemplate());

			return ingredientsLayout;
		});
	}
}
