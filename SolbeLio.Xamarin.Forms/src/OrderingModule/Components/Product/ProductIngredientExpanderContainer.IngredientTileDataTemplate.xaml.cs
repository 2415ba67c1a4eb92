/*
 * Builds the view that each ingredient tile in this container's data template shows. Per-item
 * values such as visibility, ingredient and quantity bind to the tile's own binding context, the
 * ingredient item. Section-wide values and commands bind to a named host element instead. A
 * multi-binding joins the item with the host's ProductSection to feed the tapped model.
 */
using ApiService.DTO.Enums;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.Xamarin.Forms.CoreModule.Converters;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
	public partial class ProductIngredientExpanderContainer : ContentView
    {
        #region Templates

        private object LoadIngredientTileDataTemplate()
		{
			// The host is looked up by name so that later bindings can use it as an explicit
			// source, bypassing the tile's item context.
			var host = FindByName("ProductIngredientExpanderContainerHost");
			var tile = new ProductIngredientTile();

			#region Visibility Bindings

			// The tile is visible only while the item's AvailabilityState equals Available. Any
			// other state hides it.
			tile.SetBinding(VisualElement.IsVisibleProperty,
				new Binding("AvailabilityState", converter: new EqualConverter(),
					converterParameter: ProductExclusionState.Available));

			#endregion

			#region Tile mode bindings

			tile.SetBinding(ProductIngredientTile.CanAddProperty,
				new Binding("ProductSection.CanAddMoreIngredients", source: host));

			#endregion

			#region Context bindings

			// The path "." binds the whole context item, not one of its properties.
			tile.SetBinding(ProductIngredientTile.IngredientProperty,
				new Binding("."));

			tile.SetBinding(ProductIngredientTile.QuantityProperty,
				new Binding("Quantity"));

			#endregion

			#region Internal Command Bindings

			tile.SetBinding(ProductIngredientTile.TileModeProperty,
				new Binding("ProductSection.TileMode", source: host));

			#endregion

			#region External Command Bindings

			tile.SetBinding(ProductIngredientTile.DecreaseIngredientQuantityCommandProperty,
				new Binding("DecreaseIngredientQuantityCommand", source: host));

			tile.SetBinding(ProductIngredientTile.IncreaseIngredientQuantityCommandProperty,
				new Binding("IncreaseIngredientQuantityCommand", source: host));

			tile.SetBinding(ProductIngredientTile.ToggleIngredientCommandProperty,
				new Binding("ToggleIngredientCommand", source: host));

			#endregion

			// Sets a fixed right and bottom gap of 8 between neighbouring tiles.
			tile.SetValue(View.MarginProperty,
				new Thickness(0, 0, 8, 8));

			// The converter receives the item first and the host's ProductSection second.
			tile.SetBinding(ProductIngredientTile.ProductIngredientTappedModelProperty,
				new MultiBinding
				{
					Converter = new SelectIngredientToProductIngredientTappedModel { },
					Bindings =
					{
						new Binding("."),

						new Binding(path: "ProductSection", source: host),
					}
				});

			return tile;
		}

			#endregion
	}
}
