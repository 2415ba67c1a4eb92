/*
 * Builds the item template for ingredient tiles: each item gets a new ProductIngredientTile whose
 * item-specific values come from its own binding context. Section-wide state and the quantity and
 * toggle commands come from the element named ProductIngredientExpanderContainerHost, so every
 * tile shares those commands and settings.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.Logging;
using Syncfusion.Maui.Expander;
using CommunityToolkit.Mvvm.Input;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.OrderingModule.Models.Product;
using ApiService.DTO.Enums;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductIngredientExpanderContainer : ContentView, IDisposable
{
	/// <summary>
	/// The returned template is meant for a list of ingredient items, each becoming the tile's
	/// binding context.
	/// </summary>
	private DataTemplate CreateProductIngredientTileTemplate()
	{
		// The factory lambda runs once per tile created, so FindByName is looked up again for each
		// new tile.
		return new DataTemplate(() =>
		{
			var productIngredientTile = new ProductIngredientTile();

			// The tile is shown only while the item's AvailabilityState equals
			// ProductExclusionState.Available; any other state hides it.
			productIngredientTile.SetBinding(VisualElement.IsVisibleProperty, new Binding
			{
				Path = "AvailabilityState",
				Converter = new IsEqualConverter(),
				ConverterParameter = ProductExclusionState.Available,
			});

			// An explicit Source points this binding at the host element instead of the ingredient
			// item.
			productIngredientTile.SetBinding(ProductIngredientTile.CanAddProperty, new Binding
			{
				Source = this.FindByName("ProductIngredientExpanderContainerHost"),
				Path = "ProductSection.CanAddMoreIngredients"
			});

			// "." passes the whole ingredient item into the tile, while Quantity binds only that
			// member of the item.
			productIngredientTile.SetBinding(ProductIngredientTile.IngredientProperty, ".");
			productIngredientTile.SetBinding(ProductIngredientTile.QuantityProperty, "Quantity");

			productIngredientTile.SetBinding(ProductIngredientTile.TileModeProperty, new Binding
			{
				Source = this.FindByName("ProductIngredientExpanderContainerHost"),
				Path = "ProductSection.TileMode",
			});

			productIngredientTile.SetBinding(ProductIngredientTile.DecreaseIngredientQuantityCommandProperty, new Binding
			{
				Source = this.FindByName("ProductIngredientExpanderContainerHost"),
				Path = "DecreaseIngredientQuantityCommand",
			});

			productIngredientTile.SetBinding(ProductIngredientTile.IncreaseIngredientQuantityCommandProperty, new Binding
			{
				Source = this.FindByName("ProductIngredientExpanderContainerHost"),
				Path = "IncreaseIngredientQuantityCommand",
			});

			productIngredientTile.SetBinding(ProductIngredientTile.ToggleIngredientCommandProperty, new Binding
			{
				Source = this.FindByName("ProductIngredientExpanderContainerHost"),
				Path = "ToggleIngredientCommand",
			});

			// The converter receives the item first and the host's ProductSection second, and runs
			// again when either of them changes.
			productIngredientTile.SetBinding(ProductIngredientTile.ProductIngredientTappedModelProperty, new MultiBinding()
			{
				Converter = new SelectIngredientToProductIngredientTappedModel(),
				Bindings =
				{
					new Binding
					{
						Path = "."
					},
					new Binding
					{
						Source = this.FindByName("ProductIngredientExpanderContainerHost"),
						Path = "ProductSection"
					}
				}
			});

			// The tile goes back to the template, which uses it as this item's view.
			return productIngredientTile;
		});
	}
}
