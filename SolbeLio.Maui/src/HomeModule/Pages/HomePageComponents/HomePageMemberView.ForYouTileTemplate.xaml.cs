/*
 * Builds the item template for the home screen's "For You" tiles. Each item becomes a menu item
 * component that is always shown as available with its price hidden. Its name, images, icon colour
 * and dietary tags bind to the item's tile design model, while its tap command binds to the
 * enclosing home view model and receives the tile itself as its parameter.
 */
namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

using Microsoft.Maui.Controls;
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.HomeModule.DesignModels;
using SolbeLio.HomeModule.ViewModels;
using ApiService.DTO.Dietary;

public partial class HomePageMemberView : ContentView
{
    /// <summary>
    /// The factory lambda runs for each realized item, so every tile gets its own component, and
    /// its bindings resolve against the item the template is applied to.
    /// </summary>
    private static DataTemplate CreateForYouTileTemplate() => new DataTemplate(static () =>
	{
        OnlineMenuItemComponent sandwichMenuItemComponent = new OnlineMenuItemComponent
        {
            IsAvailable = true,
            IsPriceVisible = false,
        };
		sandwichMenuItemComponent.SetBinding(OnlineMenuItemComponent.DietaryTagsProperty,
				static (ForYouSectionTileDesignModel tile) => tile.DietaryTags);
        sandwichMenuItemComponent.SetBinding(OnlineMenuItemComponent.IconColorProperty,
            static (ForYouSectionTileDesignModel tile) => tile.IconColor);
        sandwichMenuItemComponent.SetBinding(OnlineMenuItemComponent.IconImageProperty,
            static (ForYouSectionTileDesignModel tile) => tile.IconImage);
        sandwichMenuItemComponent.SetBinding(OnlineMenuItemComponent.ImageProperty,
            static (ForYouSectionTileDesignModel tile) => tile.Image);
        sandwichMenuItemComponent.SetBinding(OnlineMenuItemComponent.ProductNameProperty,
            static (ForYouSectionTileDesignModel tile) => tile.CustomerFriendlyName);
        // FindAncestorBindingContext with typeof(HomeViewModel) walks up the visual tree to the
        // first element whose BindingContext is a HomeViewModel, so the command comes from the
        // home screen rather than the tile's own context.
        sandwichMenuItemComponent.SetBinding(OnlineMenuItemComponent.CommandProperty,
            static (HomeViewModel viewModel) => viewModel.ForYouProductTappedCommand,
            source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HomeViewModel)));
        // Binding to the tile itself hands the command the whole model of the tapped item, not
        // just one of its fields.
        sandwichMenuItemComponent.SetBinding(OnlineMenuItemComponent.CommandParameterProperty,
            static (ForYouSectionTileDesignModel tile) => tile);
        return sandwichMenuItemComponent;
    });
}
