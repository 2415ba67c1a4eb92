/*
 * Builds the view for one extras section: a padded vertical stack that gets one generated child
 * per ingredient of the bound section.
 */
using SolbeLio.OrderingModule.Models.Product;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product;
public partial class ProductExtrasExpanderContainer : ContentView
{
    private object CreateExtraSectionView()
    {
        var ingredientsLayout = new StackLayout
        {
            Spacing = 21d,
            Margin = new Thickness(20d, 0d)
        };
        // The path is resolved against the inherited BindingContext, so the layout fills only when
        // that context has an Ingredients property.
        ingredientsLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(SolbeLioProductExtraSection.Ingredients));
        // The template factory runs once per item, giving each ingredient its own view instance.
        BindableLayout.SetItemTemplate(ingredientsLayout, new DataTemplate(CreateExtraIngredientView));
        return ingredientsLayout;
    }
}
