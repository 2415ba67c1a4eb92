/*
 * A reusable view for one store location whose behaviour comes from commands the parent page binds
 * in, each taking a SolbeLioLocationModel argument. Every property is stored through the bindable
 * property system with GetValue and SetValue, so XAML bindings can set it and changes are reported
 * to bound elements.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.Maui.StoresModule.Components;

public partial class LocationTile : ContentView
{
    public RelayCommand<SolbeLioLocationModel> OrderHereCommand
    {
        // The hard cast means the bound value must be a RelayCommand of this model type or null;
        // any other ICommand fails here.
        get => (RelayCommand<SolbeLioLocationModel>)GetValue(OrderHereCommandProperty);
        set => SetValue(OrderHereCommandProperty, value);
    }

    public IAsyncRelayCommand<SolbeLioLocationModel> ViewDetailsCommand
    {
        get => (IAsyncRelayCommand<SolbeLioLocationModel>)GetValue(ViewDetailsCommandProperty);
        set => SetValue(ViewDetailsCommandProperty, value);
    }

    public SolbeLioLocationModel Location
    {
        get => (SolbeLioLocationModel)GetValue(LocationProperty);
        set => SetValue(LocationProperty, value);
    }

    public bool ShowFavoriteSelector
    {
        get => (bool)GetValue(ShowFavoriteSelectorProperty);
        set => SetValue(ShowFavoriteSelectorProperty, value);
    }

    public IAsyncRelayCommand<SolbeLioLocationModel> ToggleFavoriteStoreCommand
    {
        get => (IAsyncRelayCommand<SolbeLioLocationModel>)GetValue(ToggleFavoriteStoreCommandProperty);
        set
        {
            SetValue(ToggleFavoriteStoreCommandProperty, value);
        }
    }

    public RelayCommand<SolbeLioLocationModel> SelectCommand
    {
        get => (RelayCommand<SolbeLioLocationModel>)GetValue(SelectCommandProperty);
        set => SetValue(SelectCommandProperty, value);
    }

    public LocationTile()
    {
        // Loads the XAML layout, which must happen before any child element exists.
        InitializeComponent();
    }
}
