/*
 * Builds the layout that lists an extra section's ingredients as a wrapping row of items. The
 * constructor loads the XAML-defined content, and each call to the layout method returns a new
 * FlexLayout whose item views come from CreateExtraIngredientView.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ProductExtrasExpanderContainer : ContentView
{
    public ProductExtrasExpanderContainer()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Items fill only once the returned layout, or a parent it inherits from, supplies a
    /// BindingContext.
    /// </summary>
    private FlexLayout CreateExtraSectionIngredientsLayout()
    {
        var ingredientsLayout = new FlexLayout
        {
            Margin = new Thickness(17, 0, 0, 0),
            AlignContent = FlexAlignContent.Start,
            AlignItems = FlexAlignItems.Center
        };
        // The binding resolves against this layout's BindingContext, so ingredients appear only
        // when that context is a SolbeLioProductExtraSection.
        ingredientsLayout.SetBinding(BindableLayout.ItemsSourceProperty, static (SolbeLioProductExtraSection section) => section.Ingredients);
        ingredientsLayout.Direction = FlexDirection.Row;
        ingredientsLayout.JustifyContent = FlexJustify.Start;
        // Wrapping moves ingredients onto new lines instead of overflowing one row, and
        // AlignContent Start packs those lines at the top.
        ingredientsLayout.Wrap = FlexWrap.Wrap;
        // The DataTemplate calls CreateExtraIngredientView once for each ingredient item.
        BindableLayout.SetItemTemplate(ingredientsLayout, new DataTemplate(CreateExtraIngredientView));
        return ingredientsLayout;
    }
}
