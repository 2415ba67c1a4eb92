/*
 * Declares the bindable properties of the product extras expander and builds the template that
 * renders a section's ingredients as chips. Binding an Extras section passes the new value to
 * OnExtrasChanged. The two ingredient commands only accept a RelayCommand typed for
 * IIngredientTappedModel. CreateIngredientsTemplate takes the per-ingredient template and returns
 * a section template that lays the ingredients out in a wrapping row.
 */
namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    using System.Windows.Input;
    using CommunityToolkit.Mvvm.Input;
    using Core.Interfaces.Models;
    using global::Xamarin.Forms;
    using NORRATEC.Mvvm.Xamarin.Extensions;
    using OrderingModule.Models.Product;

    public partial class ProductExtrasExpanderContainer
    {
        /// <summary>
        /// Starts collapsed (false). OneWay means values flow from the binding source into the view
        /// only.
        /// </summary>
        public static readonly BindableProperty IsExpandedProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductExtrasExpanderContainer, bool>(
                view => view.IsExpanded,
                false,
                BindingMode.OneWay);

        /// <summary>
        /// Typed as the concrete RelayCommand, not ICommand, so a bound value of any other command
        /// type will not fit this property. Defaults to null.
        /// </summary>
        public static readonly BindableProperty IncreaseIngredientQuantityCommandProperty =
            BindablePropertyExtensions
            .CreateBindableProperty<ProductExtrasExpanderContainer, RelayCommand<IIngredientTappedModel>>(
                view => view.IncreaseIngredientQuantityCommand,
                null);

        public static readonly BindableProperty DecreaseIngredientQuantityCommandProperty =
            BindablePropertyExtensions
            .CreateBindableProperty<ProductExtrasExpanderContainer, RelayCommand<IIngredientTappedModel>>(
                view => view.DecreaseIngredientQuantityCommand,
                null);

        /// <summary>
        /// Unlike the ingredient commands, any ICommand can be bound here.
        /// </summary>
        public static readonly BindableProperty ClearExtrasCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductExtrasExpanderContainer, ICommand>(
                view => view.ClearExtrasCommand,
                null);

        /// <summary>
        /// Defaults to null. Each change calls OnExtrasChanged with only the new value, never the
        /// old one.
        /// </summary>
        public static readonly BindableProperty ExtrasProperty =
            BindablePropertyExtensions
            .CreateBindableProperty<ProductExtrasExpanderContainer, SolbeLioProductExtraSection>(
                view => view.Extras,
                null,
                propertyChanged: (t) => t.view.OnExtrasChanged(t.newValue));

        private static DataTemplate CreateIngredientsTemplate(DataTemplate ingredientTemplate)
        {
            // The factory runs each time the template is applied, so every section gets its own
            // FlexLayout instance.
            return new DataTemplate(() =>
            {
                // A row direction with wrapping lets ingredient chips flow left to right and
                // continue on new lines. The margin is 20 on the sides, 13 on top and 0 at the
                // bottom.
                var layout = new FlexLayout
                {
                    Margin = new Thickness(20, 13, 20, 0),
                    AlignContent = FlexAlignContent.Start,
                    AlignItems = FlexAlignItems.Center,
                    Direction = FlexDirection.Row,
                    JustifyContent = FlexJustify.Start,
                    Wrap = FlexWrap.Wrap,
                };

                // Binds relative to the template's BindingContext, so each item it is applied to
                // must be a SolbeLioProductExtraSection or the chip list stays empty.
                layout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(SolbeLioProductExtraSection.Ingredients));
                // Each ingredient in the bound list is rendered with the caller's template, with
                // that ingredient as its BindingContext.
                BindableLayout.SetItemTemplate(layout, ingredientTemplate);

                return layout;
            });
        }
    }
}
