/*
 * A content view that hands its binding context to an inner host element and builds a data
 * template for ingredient tiles. Each tile binds its ingredient, tapped model and quantity to the
 * item it shows. Its add limit, tile mode and quantity commands are bound to paths on the host
 * element, so those values are the same for every tile.
 */
using SolbeLio.Xamarin.Forms.CoreModule.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    /// <summary>
    /// The ProductExtrasExpanderContainer.
    /// </summary>
    [XamlFilePath("OrderingModule/Components/Product/ProductExtrasExpanderContainer.xaml")]
    public partial class ProductExtrasExpanderContainer : ContentView
    {
        /// <inheritdoc/>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Runs after the base handling, so the host gets the same context this view just
            // received, each time that context changes.
            ProductExtrasExpanderContainerHost.BindingContext = BindingContext;
        }

        /// <summary>
        /// A convenience method for setting the internal <see cref="DataTemplate">field-based data templates</see>
        /// used across the <see cref="ProductExtrasExpanderContainer"/>.
        /// </summary>
        private void InitializeTemplates()
        {
            // The factory lambda runs for each tile the template creates, so every tile gets its
            // own bindings and its own converter.
            ProductExtrasExpanderIngredientDataTemplate = new DataTemplate(() =>
            {
                var ingredientTile = new ProductIngredientTile()
                {
                    Margin = new Thickness(0.0, 0.0, 8.0, 8.0),
                };

                // ProvideValue is called with a null service provider to get the converter used by
                // the tapped-model binding.
                IMarkupExtension<IValueConverter> tappedModelConverter = new SelectIngredientToProductExtraIngredientTappedModel();

                // With source set to the host, the path is read from the host element itself
                // rather than from the tile's item.
                ingredientTile.SetBinding(ProductIngredientTile.CanAddProperty, new Binding("Extras.CanAddMoreIngredients", source: ProductExtrasExpanderContainerHost));
                // The "." path binds the whole item, while the Quantity binding reads a property
                // of that same item.
                ingredientTile.SetBinding(ProductIngredientTile.IngredientProperty, new Binding("."));
                ingredientTile.SetBinding(ProductIngredientTile.ProductIngredientTappedModelProperty, new Binding(".", converter: tappedModelConverter.ProvideValue(null)));
                ingredientTile.SetBinding(ProductIngredientTile.QuantityProperty, new Binding("Quantity"));
                ingredientTile.SetBinding(ProductIngredientTile.TileModeProperty, new Binding("Extras.TileMode", source: ProductExtrasExpanderContainerHost));
                ingredientTile.SetBinding(ProductIngredientTile.DecreaseIngredientQuantityCommandProperty, new Binding("DecreaseIngredientQuantityCommand", source: ProductExtrasExpanderContainerHost));
                ingredientTile.SetBinding(ProductIngredientTile.IncreaseIngredientQuantityCommandProperty, new Binding("IncreaseIngredientQuantityCommand", source: ProductExtrasExpanderContainerHost));
                ingredientTile.SetBinding(ProductIngredientTile.ToggleIngredientCommandProperty, new Binding("IncreaseIngredientQuantityCommand", source: ProductExtrasExpanderContainerHost));

                return ingredientTile;
            });
        }
    }
}
