/*
 * Builds in code the item template for favourite products on the order page. Each item becomes an
 * OnlineMenuItemComponent whose properties bind to the product's fields. Its command is taken from
 * the nearest ancestor whose binding context is an OrderViewModel, and the product itself is
 * passed as the parameter.
 */
using ApiService.DTO.Enums;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

public partial class MasterPageContent : ContentView
{
    private static object LoadDataTemplate()
    {
        OnlineMenuItemComponent component = new OnlineMenuItemComponent();

        // Visibility follows IsFavorite, so non-favourite items in the source are hidden rather
        // than removed.
        component.SetBinding(VisualElement.IsVisibleProperty, "IsFavorite");
        component.SetBinding(OnlineMenuItemComponent.DietaryTagsProperty, "DietaryTags");
        component.SetBinding(OnlineMenuItemComponent.ImageProperty, "Image.Url");
        // IsEqualConverter yields true only when AvailabilityState equals Available; every other
        // state marks the item unavailable.
        component.SetBinding(
            OnlineMenuItemComponent.IsAvailableProperty,
            new Binding("AvailabilityState", converter: new IsEqualConverter(), converterParameter: ProductExclusionState.Available));
        // A fixed value rather than a binding, because only favourites are ever visible through
        // this template.
        component.SetValue(OnlineMenuItemComponent.IsFavouriteProperty, true);
        component.SetBinding(OnlineMenuItemComponent.PreparationTimeMinutesProperty, "PreparationTimeMinutes");
        component.SetBinding(OnlineMenuItemComponent.PriceProperty, "TotalPrice");
        component.SetBinding(OnlineMenuItemComponent.ProductNameProperty, "Name");

        // The item's binding context is the product, so the command is found by walking up to an
        // ancestor whose binding context is an OrderViewModel.
        RelativeBindingSource parameterSource = new RelativeBindingSource(
            RelativeBindingSourceMode.FindAncestorBindingContext,
            typeof(OrderViewModel));
        component.SetBinding(
            OnlineMenuItemComponent.CommandProperty,
            new Binding("AddFavouriteToCartCommand", source: parameterSource));
        // "." passes the whole bound product to the command.
        component.SetBinding(OnlineMenuItemComponent.CommandParameterProperty, ".");

        return component;
    }
}
