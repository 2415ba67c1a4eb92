/// a class of namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents

using Microsoft.Extensions.DependencyInjection;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.CoreModule.Models;
using SolbeLio.Maui.CoreModule.Components.Cards;
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Controls.Compatibility;
using Microsoft.Maui;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

using System.Net.Mime;
using Microsoft.Maui.Controls.Xaml;

public partial class HomePageMemberView : global::Microsoft.Maui.Controls.ContentView
{
    // Card shown for each virtual brand; tapping it runs the home view model's command with the brand.
    private static DataTemplate CreateVirtualBrandTemplate()
    {
        // Builds the template a list uses for virtual brands: each time the factory runs it makes
        // a new SmallCard and binds its image, color and tap handling to the item it shows.
        return new DataTemplate(() =>
        {
            // A fresh card per factory call, so cards never share bindings across items.
            var card = new SmallCard();
            // Plain paths resolve against the card's BindingContext, which is the brand item.
            card.SetBinding(SmallCard.TitleImageProperty, new Binding(nameof(SolbeLioVirtualBrand.MainImage)));
            card.SetBinding(SmallCard.ColorProperty, new Binding(nameof(SolbeLioVirtualBrand.BrandColor)));
            // The command lives on the page's view model rather than the brand, so the source
            // walks up to the nearest ancestor whose BindingContext is a HomeViewModel.
            card.SetBinding(SmallCard.CommandProperty, new Binding(
                nameof(HomeViewModel.VirtualBrandTappedCommand),
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel))));
            // The "." path binds the whole item, so the command receives the brand object itself.
            card.SetBinding(SmallCard.CommandParameterProperty, new Binding("."));
            return card;
        });
    }
}
