/*
 * Builds the view for each customisation section. Title, description, limits, selection count and
 * the section object come from that section. The five commands come from this container, so every
 * expander invokes the same container-level commands.
 */
using Microsoft.Maui.Controls;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product {
	public partial class ProductCustomisationContainer : ContentView {
		/// <summary>
		/// Builds one expander per item of the section list; the item's binding context is a
		/// SolbeLioProductSection, so unsourced bindings resolve against the section itself.
		/// </summary>
		object LoadDataTemplate() {
			// A new expander is created on every call, so item views never share an instance.
			var container = new ProductIngredientExpanderContainer();

			container.SetBinding(ProductIngredientExpanderContainer.TitleProperty,
				new Binding(nameof(SolbeLioProductSection.Title)));
			container.SetBinding(ProductIngredientExpanderContainer.DescriptionProperty,
				new Binding(nameof(SolbeLioProductSection.Description)));
			container.SetBinding(ProductIngredientExpanderContainer.MaxCountProperty,
				new Binding(nameof(SolbeLioProductSection.MaxCount)));
			// The "." path binds the whole binding context, handing the section object itself to
			// the expander.
			container.SetBinding(ProductIngredientExpanderContainer.ProductSectionProperty,
				new Binding("."));
			// The path goes through SelectedIngredients to its Count, so a section with three
			// selected ingredients gives 3.
			container.SetBinding(ProductIngredientExpanderContainer.SelectedCountProperty,
				new Binding("SelectedIngredients.Count"));

			// Setting source to this makes the lookup read this container's property instead of
			// the section's.
			container.SetBinding(ProductIngredientExpanderContainer.ClearSectionsCommandProperty,
				new Binding(nameof(ClearSectionsCommand), source: this));
			container.SetBinding(ProductIngredientExpanderContainer.DecreaseIngredientQuantityCommandProperty,
				new Binding(nameof(DecreaseIngredientQuantityCommand), source: this));
			container.SetBinding(ProductIngredientExpanderContainer.IncreaseIngredientQuantityCommandProperty,
				new Binding(nameof(IncreaseIngredientQuantityCommand), source: this));
			container.SetBinding(ProductIngredientExpanderContainer.SectionTappedCommandProperty,
				new Binding(nameof(SectionTappedCommand), source: this));
			container.SetBinding(ProductIngredientExpanderContainer.ToggleIngredientCommandProperty,
				new Binding(nameof(ToggleIngredientCommand), source: this));

			return container;
		}
	}
}
