using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product;

public partial class ProductExtrasExpanderContainer : ContentView
{
    public ProductExtrasExpanderContainer()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Each template instance builds a fresh layout, so every section gets its own ingredient list
	/// instead of sharing one view.
	/// </summary>
	private DataTemplate CreateExtraSectionTemplate()
	{
		return new DataTemplate(() =>
		{
			var ingredientsLayout = new StackLayout
			{
				Spacing = 21d,
				Margin = new Thickness(20d, 0d)
			};
			// Binds against the section's BindingContext, so rows follow that section's
			// Ingredients collection.
			ingredientsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "Ingredients");
			BindableLayout.SetItemTemplate(ingredientsLayout, new DataTemplate(CreateExtraIngredientView));
			return ingredientsLayout;
		});
	}
}
