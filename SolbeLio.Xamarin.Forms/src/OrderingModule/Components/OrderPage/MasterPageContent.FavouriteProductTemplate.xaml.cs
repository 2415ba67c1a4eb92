/*
 * Builds the item template for the order page's favourite-products list. Each item is an
 * OnlineMenuItemComponent whose properties are bound to that item's product data. Its tap command
 * is taken from the enclosing OrderViewModel, and the item itself is passed as the command
 * parameter.
 */
using System;
using ApiService.DTO.Dietary;
using ApiService.DTO.Enums;
using BusinessLogic.Core.Models;
using BusinessLogic.Interfaces.Repositories.Base;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Xamarin;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Extensions;
using NORRATEC.Mvvm.Models;
using NORRATEC.Services;
using SolbeLio.OrderingModule.Models.DataRepresentation;
using SolbeLio.OrderingModule.Models.DietaryTag;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.Services.Interfaces;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms.CommonModule.Components;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderPage
{
    public partial class MasterPageContent : ContentView
    {
#nullable disable
        private DataTemplate CreateFavouriteProductTemplate()
        {
            // The factory runs once per rendered item, so each item gets its own component and
            // bindings.
            return new DataTemplate(() =>
            {
                var menuItem = new OnlineMenuItemComponent();

                // Items whose IsFavorite is false stay in the list but are hidden.
                menuItem.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsFavorite"));
                menuItem.SetBinding(OnlineMenuItemComponent.DietaryTagsProperty, new Binding("DietaryTags"));
                menuItem.SetBinding(OnlineMenuItemComponent.ImageProperty, new Binding("Image.Url"));
                // IsAvailable is true only when AvailabilityState equals the enum's default value.
                menuItem.SetBinding(OnlineMenuItemComponent.IsAvailableProperty, new Binding("AvailabilityState")
                {
                    Converter = new EqualConverter(),
                    ConverterParameter = default(ProductExclusionState)
                });
                // This is a fixed value rather than a binding, because the item is only visible
                // when IsFavorite is true.
                menuItem.SetValue(OnlineMenuItemComponent.IsFavouriteProperty, true);
                menuItem.SetBinding(OnlineMenuItemComponent.PriceProperty, new Binding("TotalPrice"));
                menuItem.SetBinding(OnlineMenuItemComponent.ProductNameProperty, new Binding("Name"));
                // The source resolves to the nearest ancestor whose BindingContext is an
                // OrderViewModel. The command therefore comes from the page's view model, not from
                // the item.
                menuItem.SetBinding(OnlineMenuItemComponent.CommandProperty, new Binding("AddFavouriteToCartCommand")
                {
                    Source = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(OrderViewModel))
                });
                // "." passes the item's whole binding context, so the shared command knows which
                // product to add.
                menuItem.SetBinding(OnlineMenuItemComponent.CommandParameterProperty, new Binding("."));

                return menuItem;
            });
        }
    }
}
