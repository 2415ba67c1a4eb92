/*
 * Builds the view for one favourite menu item, binding an OnlineMenuItemComponent to the
 * properties of the item it is given as binding context, and returns it.
 */
using ApiService.DTO.Enums;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage
{
    public partial class MasterPageContent : ContentView
    {
        private sealed partial class FavouriteMenuItemTemplate
        {
            internal object LoadDataTemplate()
            {
                OnlineMenuItemComponent menuItem = new OnlineMenuItemComponent();
                // Gives each created component its own name scope, separate from the page's.
                NameScope.SetNameScope(menuItem, new NameScope());

                // Items whose IsFavorite is false still get a component, but it is hidden.
                menuItem.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsFavorite"));
                menuItem.SetBinding(OnlineMenuItemComponent.DietaryTagsProperty, new Binding("DietaryTags"));
                menuItem.SetBinding(OnlineMenuItemComponent.ImageProperty, new Binding("Image.Url"));
                // Available only when AvailabilityState equals the default ProductExclusionState
                // value; any other state makes IsAvailable false.
                menuItem.SetBinding(
                    OnlineMenuItemComponent.IsAvailableProperty,
                    new Binding(
                        "AvailabilityState",
                        converter: new IsEqualConverter(),
                        converterParameter: default(ProductExclusionState)));
                // Set as a constant rather than bound, since this template only renders
                // favourites.
                menuItem.SetValue(OnlineMenuItemComponent.IsFavouriteProperty, true);
                menuItem.SetBinding(OnlineMenuItemComponent.PreparationTimeMinutesProperty, new Binding("PreparationTimeMinutes"));
                menuItem.SetBinding(OnlineMenuItemComponent.PriceProperty, new Binding("TotalPrice"));
                menuItem.SetBinding(OnlineMenuItemComponent.ProductNameProperty, new Binding("Name"));
                // The command comes from the nearest ancestor whose binding context is an
                // OrderViewModel, not from the item itself.
                menuItem.SetBinding(
                    OnlineMenuItemComponent.CommandProperty,
                    new Binding(
                        "AddFavouriteToCartCommand",
                        source: new RelativeBindingSource(
                            RelativeBindingSourceMode.FindAncestorBindingContext,
                            typeof(OrderViewModel))));
                // "." passes the whole bound item to the command.
                menuItem.SetBinding(OnlineMenuItemComponent.CommandParameterProperty, new Binding("."));

                return menuItem;
            }
        }
    }
}
