/*
 * Builds a data template for brand badges: a 16-unit-high rounded border around an aspect-fit
 * image bound to each item's BadgeImage.
 */
using SolbeLio.CoreModule.Models;

using CommunityToolkit.Maui.Markup;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.Extensions;

namespace SolbeLio.Maui.StoresModule.Components;

public partial class LocationTile : ContentView
{
    /// <summary>
    /// The lambda runs once per templated item, so each badge gets fresh views, and the binding
    /// resolves against that item's BindingContext.
    /// </summary>
    static DataTemplate CreateBrandBadgeTemplate() => new(() => new RoundedBorderView
    {
        HeightRequest = 16,
        Content = new Image
        {
            Aspect = Aspect.AspectFit
        }.Bind(Image.SourceProperty, nameof(SolbeLioVirtualBrand.BadgeImage))
    });
}
