/*
 * Registers the bindable properties of the location tile, so a parent page can bind one location
 * model, a favorite-selector flag, and several commands that each take a location model. Every
 * property goes through the same creation helper with two-way binding.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Graphics;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.Maui.StoresModule.Components;

public partial class LocationTile : ContentView
{
    /// <summary>
    /// Typed as the synchronous RelayCommand, like SelectCommand, while the details and favorite
    /// commands are typed as IAsyncRelayCommand.
    /// </summary>
    public static readonly BindableProperty OrderHereCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<LocationTile, RelayCommand<SolbeLioLocationModel>>(
            nameof(OrderHereCommand), null, BindingMode.TwoWay);

    public static readonly BindableProperty ViewDetailsCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<LocationTile, IAsyncRelayCommand<SolbeLioLocationModel>>(
            nameof(ViewDetailsCommand), null, BindingMode.TwoWay);

    /// <summary>
    /// Starts as null until a location model is bound.
    /// </summary>
    public static readonly BindableProperty LocationProperty =
        BindablePropertyExtensions.CreateBindableProperty<LocationTile, SolbeLioLocationModel>(
            nameof(Location), null, BindingMode.TwoWay);

    /// <summary>
    /// Defaults to false, so the flag stays off unless a binding sets it.
    /// </summary>
    public static readonly BindableProperty ShowFavoriteSelectorProperty =
        BindablePropertyExtensions.CreateBindableProperty<LocationTile, bool>(nameof(ShowFavoriteSelector), false, BindingMode.TwoWay);

    public static readonly BindableProperty ToggleFavoriteStoreCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<LocationTile, IAsyncRelayCommand<SolbeLioLocationModel>>(
            nameof(ToggleFavoriteStoreCommand), null, BindingMode.TwoWay);
    public static readonly BindableProperty SelectCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<LocationTile, RelayCommand<SolbeLioLocationModel>>(
            nameof(SelectCommand), null, BindingMode.TwoWay);
}
