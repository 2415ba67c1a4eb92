using Microsoft.Maui.Controls.Xaml;
using StrongInject;
using System;


using BusinessLogic.Core.Models.Product;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using SolbeLio.OrderingModule.Models.Product;


namespace SolbeLio.Maui.OrderingModule.Components.Product
{
    public partial class ProductIngredientExpanderContainer : ContentView, IDisposable
    {
        private View CreateIngredientsLayout(DataTemplate? ingredientTemplate = null)
        {
            // Items stack top to bottom and wrap into a new column when height runs out; the
            // 17-unit left margin gives the indent.
            var ingredientsLayout = new FlexLayout
            {
                Margin = new Thickness(17, 0, 0, 0),
                AlignContent = FlexAlignContent.End,
                AlignItems = FlexAlignItems.Start,
                Direction = FlexDirection.Column,
                JustifyContent = FlexJustify.End,
                Wrap = FlexWrap.Wrap
            };

            // Reads Ingredients from the inherited BindingContext, which must be a
            // SolbeLioProductSection for any items to appear.
            ingredientsLayout.SetBinding(BindableLayout.ItemsSourceProperty, static (SolbeLioProductSection section) => section.Ingredients);
            // Each ingredient gets a fresh view from the given template, by default
            // CreateIngredientItemView.
            BindableLayout.SetItemTemplate(ingredientsLayout, ingredientTemplate ?? new DataTemplate(CreateIngredientItemView));

            return ingredientsLayout;
        }
    }
}
