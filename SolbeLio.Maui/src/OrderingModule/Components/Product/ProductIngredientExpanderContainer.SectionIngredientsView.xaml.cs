/*
 * Builds the horizontal strip that lists one product section's ingredients, with each item view
 * made by CreateIngredientItemView and the items supplied by binding.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product
{
    public partial class ProductIngredientExpanderContainer : ContentView, IDisposable
    {
        /// <summary>
        /// Returns a new view on each call, so the caller must place it where the inherited
        /// BindingContext is a SolbeLioProductSection for the items binding to resolve.
        /// </summary>
        private CustomCollectionView CreateSectionIngredientsView()
        {
            // Height is fixed at 30 units, so item views must fit within it.
            var ingredientsView = new CustomCollectionView
            {
                HeightRequest = 30d,
                Margin = new Thickness(0d, 0d, 0d, 24d),
                Padding = new Thickness(20d, 0d, 20d, 0d),
                ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal)
                {
                    ItemSpacing = 8d
                },
                ItemTemplate = new DataTemplate(CreateIngredientItemView)
            };
            // With no explicit source, this binds against the inherited BindingContext, which must
            // be a SolbeLioProductSection.
            ingredientsView.SetBinding(ItemsView.ItemsSourceProperty, static (SolbeLioProductSection section) => section.Ingredients);
            return ingredientsView;
        }
    }
}
