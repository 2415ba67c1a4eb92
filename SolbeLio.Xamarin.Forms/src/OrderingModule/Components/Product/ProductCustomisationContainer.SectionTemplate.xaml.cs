/*
 * Builds the item template for the ProductSectionList bindable layout in code. Each section item
 * becomes a ProductIngredientExpanderContainer. Its display values bind to the section item, and
 * its commands bind to the element named ProductCustomisationContainerHost.
 */
using BusinessLogic.Core.Models.Product;
using SolbeLio.OrderingModule.Models.Product;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductCustomisationContainer : ContentView
    {
		public ProductCustomisationContainer()
		{
			InitializeComponent();
			// Must follow InitializeComponent, since ProductSectionList is only assigned once the
			// XAML has loaded.
			BindableLayout.SetItemTemplate(ProductSectionList, CreateSectionTemplate());
		}

		private DataTemplate CreateSectionTemplate()
		{
			return new DataTemplate(() =>
			{
				// The lookup runs inside the factory, so it repeats for every item the layout
				// creates.
				var host = FindByName("ProductCustomisationContainerHost");
				var container = new ProductIngredientExpanderContainer();
				container.SetBinding(ProductIngredientExpanderContainer.TitleProperty, new Binding(nameof(NorratecProductSection.Title)));
				container.SetBinding(ProductIngredientExpanderContainer.DescriptionProperty, new Binding(nameof(SolbeLioProductSection.Description)));
				container.SetBinding(ProductIngredientExpanderContainer.MaxCountProperty, new Binding(nameof(NorratecProductSection.MaxCount)));
				// The "." path passes the whole section object, not one of its properties.
				container.SetBinding(ProductIngredientExpanderContainer.ProductSectionProperty, new Binding("."));
				container.SetBinding(ProductIngredientExpanderContainer.SelectedCountProperty, new Binding("SelectedIngredients.Count"));
				// These bindings name the host as source, so every section shares the host's
				// commands instead of reading them from the item.
				container.SetBinding(ProductIngredientExpanderContainer.ClearSectionsCommandProperty, new Binding("ClearSectionsCommand", source: host));
				container.SetBinding(ProductIngredientExpanderContainer.DecreaseIngredientQuantityCommandProperty, new Binding("DecreaseIngredientQuantityCommand", source: host));
				container.SetBinding(ProductIngredientExpanderContainer.IncreaseIngredientQuantityCommandProperty, new Binding("IncreaseIngredientQuantityCommand", source: host));
				container.SetBinding(ProductIngredientExpanderContainer.ToggleIngredientCommandProperty, new Binding("ToggleIngredientCommand", source: host));
				return container;
			});
		}
	}
}
