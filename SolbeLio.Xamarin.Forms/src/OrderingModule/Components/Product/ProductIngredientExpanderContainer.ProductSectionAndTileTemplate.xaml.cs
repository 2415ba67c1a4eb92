/*
 * Part of a partial view class: it holds the product section the expander shows and builds the
 * data template used for each ingredient tile. When the section property is set to a different
 * object, that section is handed the view's current binding context. Each tile binds to its own
 * ingredient for visibility, quantity and identity, and to this container for section-wide
 * settings and for the quantity and toggle commands, so one set of commands on the container
 * serves every tile.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.CoreModule.Helpers;
using SolbeLio.CoreModule.Managers;
using SolbeLio.CoreModule.Models.Common.Product;
using SolbeLio.Xamarin.Forms.CoreModule.Helpers.Events;
using SolbeLio.Xamarin.Forms.CoreModule.Extensions;
using SolbeLio.Xamarin.Forms.CoreModule.Effects;
using SolbeLio.CoreModule.Resources;
using ApiService.DTO.Enums;
using ApiService.DTO.RequestModels;
using Xamarin.CommunityToolkit.Converters;
using SolbeLio.Xamarin.Forms.CoreModule.Converters;
using SolbeLio.OrderingModule.Managers;
using SolbeLio.Xamarin.Forms.OrderingModule.Behaviors;
using SolbeLio.Xamarin.Forms.CoreModule.Components.ProgressControl;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.CoreModule.Helpers.Navigation;
using NORRATEC.Services.Xamarin.Interfaces;
using NORRATEC.Interfaces.Xamarin;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    public partial class ProductIngredientExpanderContainer : ContentView
    {
        #region Properties

        #region SolbeLioProductSection

        public SolbeLioProductSection ProductSection
        {
            get => (SolbeLioProductSection)GetValue(ProductSectionProperty);
            set => SetValue(ProductSectionProperty, value);
        }

        /// <summary>
        /// Bindable so the section can be bound from XAML; the change callback keeps the section's
        /// binding context in step with this view.
        /// </summary>
        public static readonly BindableProperty ProductSectionProperty =
            BindableProperty.Create(nameof(ProductSection), typeof(SolbeLioProductSection), typeof(ProductIngredientExpanderContainer), defaultValue: default(SolbeLioProductSection), propertyChanged: OnProductSectionPropertyChanged);

        private static void OnProductSectionPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            // The pattern match guards the cast, and the reference check skips work when the same
            // instance is assigned again.
            if (bindableObject is not ProductIngredientExpanderContainer productIngredientExpanderContainer || ReferenceEquals(oldValue, newValue))
                return;

            // The property now returns the new value; a null section skips the update.
            productIngredientExpanderContainer.ProductSection?.UpdateBindingContextAndPassToDependencies(productIngredientExpanderContainer.BindingContext);
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Bindings without a source resolve against the tile's binding context, which is the
        /// ingredient item; bindings with source this resolve against the container.
        /// </summary>
        private DataTemplate CreateIngredientTileTemplate()
        {
            return new DataTemplate(() =>
            {
                var ingredientTile = new ProductIngredientTile();

                // The tile is shown only while AvailabilityState equals
                // ProductExclusionState.Available; any other state hides it.
                ingredientTile.SetBinding(VisualElement.IsVisibleProperty, new Binding("AvailabilityState", converter: new EqualConverter(), converterParameter: ProductExclusionState.Available));
                ingredientTile.Margin = new Thickness(0, 0, 8, 8);
                // The path starts at the container, so replacing ProductSection re-evaluates this
                // binding for every tile.
                ingredientTile.SetBinding(ProductIngredientTile.CanAddProperty, new Binding("ProductSection.CanAddMoreIngredients", source: this));
                ingredientTile.SetBinding(ProductIngredientTile.IngredientProperty, new Binding("."));
                ingredientTile.SetBinding(ProductIngredientTile.QuantityProperty, new Binding("Quantity"));
                ingredientTile.SetBinding(ProductIngredientTile.TileModeProperty, new Binding("ProductSection.TileMode", source: this));
                ingredientTile.SetBinding(ProductIngredientTile.DecreaseIngredientQuantityCommandProperty, new Binding("DecreaseIngredientQuantityCommand", source: this));
                ingredientTile.SetBinding(ProductIngredientTile.IncreaseIngredientQuantityCommandProperty, new Binding("IncreaseIngredientQuantityCommand", source: this));
                ingredientTile.SetBinding(ProductIngredientTile.ToggleIngredientCommandProperty, new Binding("ToggleIngredientCommand", source: this));

                // Combines the ingredient and the container's section into one model through the
                // converter, and re-evaluates when either of them changes.
                var tappedModelBinding = new MultiBinding
                {
                    Converter = new SelectIngredientToProductIngredientTappedModel()
                };
                tappedModelBinding.Bindings.Add(new Binding("."));
                tappedModelBinding.Bindings.Add(new Binding("ProductSection", source: this));
                ingredientTile.SetBinding(ProductIngredientTile.ProductIngredientTappedModelProperty, tappedModelBinding);

                return ingredientTile;
            });
        }

        #endregion
    }
}
