/*
 * Defines a data template for one extras section, laid out as a wrapping row of ingredient views,
 * along with a nested interface for views that expose a list of sections.
 */
using System.Collections.Generic;
using SolbeLio.OrderingModule.Models.Product;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.OrderingModule.Components.Product.Interfaces;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product {
    public partial class ProductExtrasExpanderContainer : ContentView {

        private DataTemplate CreateSectionIngredientsTemplate()
        {
            // The factory runs each time the template creates content, so every section item gets
            // its own FlexLayout and binding.
            return new DataTemplate(() =>
            {
                // Wrapping with start alignment lets ingredients flow left to right onto new rows
                // once a row fills, and the 17-unit left margin indents them.
                var ingredients = new FlexLayout
                {
                    Margin = new Thickness(17, 0, 0, 0),
                    AlignContent = FlexAlignContent.Start,
                    AlignItems = FlexAlignItems.Center,
                    Direction = FlexDirection.Row,
                    JustifyContent = FlexJustify.Start,
                    Wrap = FlexWrap.Wrap
                };
                // Relative binding path, so each item this template builds must have a
                // SolbeLioProductExtraSection as its binding context to get its ingredient list.
                ingredients.SetBinding(BindableLayout.ItemsSourceProperty, nameof(SolbeLioProductExtraSection.Ingredients));
                // Each ingredient in the bound list is rendered through CreateIngredientTemplate.
                BindableLayout.SetItemTemplate(ingredients, CreateIngredientTemplate());
                return ingredients;
            });
        }


        public interface IViewCellSectionExtrasView
        {
            IReadOnlyList<SolbeLioProductExtraSection> Sections { get; set; }
        }
    }
}
