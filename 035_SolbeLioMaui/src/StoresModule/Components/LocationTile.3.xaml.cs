using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Graphics;
using SolbeLio.BusinessModule.Services.Contracts;
using SolbeLio.CoreModule.Models;
using SolbeLio.Maui.CoreModule.Toolbox.Enums;
using SolbeLio.Maui.CoreModule.Toolbox.Extensions;
using SolbeLio.Maui.CoreModule.Toolbox.UiRelated;

namespace SolbeLio.Maui.StoresModule.Components;

public partial class LocationTile : ContentView
{
    public RelayCommand<SolbeLioLocationModel> OrderHereCommand { get; set; }

    /// <summary>
    /// The command properties default to null and bind two-way.
    /// </summary>
    public static readonly BindableProperty OrderHereCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<LocationTile, RelayCommand<SolbeLioLocationModel>>(
            nameof(OrderHereCommand), null, BindingMode.TwoWay);

    public IAsyncRelayCommand<SolbeLioLocationModel> ViewDetailsCommand { get; set; }

    public static readonly BindableProperty ViewDetailsCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<LocationTile, IAsyncRelayCommand<SolbeLioLocationModel>>(
            nameof(ViewDetailsCommand), null, BindingMode.TwoWay);

    public SolbeLioLocationModel Location { get; set; }

    public static readonly BindableProperty LocationProperty =
        BindablePropertyExtensions.CreateBindableProperty<LocationTile, SolbeLioLocationModel>(
            nameof(Location), null, BindingMode.TwoWay);

    public bool ShowFavoriteSelector { get; set; }

    public static readonly BindableProperty ShowFavoriteSelectorProperty =
        BindablePropertyExtensions.CreateBindableProperty<LocationTile, bool>(nameof(ShowFavoriteSelector), false, BindingMode.TwoWay);

    public IAsyncRelayCommand<SolbeLioLocationModel> ToggleFavoriteStoreCommand { get; set; }

    public static readonly BindableProperty ToggleFavoriteStoreCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<LocationTile, IAsyncRelayCommand<SolbeLioLocationModel>>(
            nameof(ToggleFavoriteStoreCommand), null, BindingMode.TwoWay);
    public RelayCommand<SolbeLioLocationModel> SelectCommand { get; set; }
    public static readonly BindableProperty SelectCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<LocationTile, RelayCommand<SolbeLioLocationModel>>(
            nameof(SelectCommand), null, BindingMode.TwoWay);
    public LocationTile()
    {
        InitializeComponent();
        this.Chameleon();
        var preferences = AppConfiguration.Instance.ViewRepository.Resolve<UiPreferences>();
        var _whiteLabellConfiguration = AppConfiguration.Instance.ViewRepository.Resolve<IWhiteLabelConfiguration>();
        // If no white-label configuration is resolved, the order button keeps the colours set in
        // XAML.
        if (_whiteLabellConfiguration != null)
        {
            // The refiner takes the brand colour as an int, together with the dark mode flag, to
            // pick background, border and text colours.
            var appColor = (int)_whiteLabellConfiguration.AppPrimaryColorAndroid;
            var orderHereStyle = LocationTileStyleRefiner.GetStyleForOrderHereButton(appColor, preferences.IsDarkModeActive);
            // A transparent button overrides only the brand background. The border and text still
            // take the brand style.
            if (preferences.IsLocationButtonTransparent)
            {
                _orderVendorButton.BackgroundColor = Colors.Transparent;
            }
            else
            {
                _orderVendorButton.BackgroundColor = ((Color)orderHereStyle.BackgroundColor);
            }
          
            _orderVendorButton.BorderColor = (Color)orderHereStyle.BorderColor;
            _orderVendorButton.TextColor = (Color)orderHereStyle.TextColor;
        }
        var showInactiveLocationsAsGrayedOut = preferences.ShowInactiveLocationsAsGrayedOut;
        // The tile is its own binding context, so relative paths such as "Location.CanOrderNow"
        // resolve against the Location property of this tile.
        BindingContext = this;
        if (showInactiveLocationsAsGrayedOut)
        {
            // Only when the preference is on do the favourite icon and its background follow
            // CanOrderNow, hidden and disabled while ordering is not possible. Otherwise they keep
            // the state set in XAML.
            _favoriteIcon.SetBinding(IsEnabledProperty, "Location.CanOrderNow");
            _favoriteIcon.SetBinding(IsVisibleProperty, "Location.CanOrderNow");

            _borderFavoriteBackground.SetBinding(IsEnabledProperty, "Location.CanOrderNow");
            _borderFavoriteBackground.SetBinding(IsVisibleProperty, "Location.CanOrderNow");
        }

        // The distance value and its caption are shown or hidden together, so neither appears
        // alone.
        this._totalDistanceLabel.IsVisible = preferences.ShowVendorDistance;
        this._labelDistanceTextLabel.IsVisible = preferences.ShowVendorDistance;
    }

    private async void _favoriteButton_OnClicked(object? sender, EventArgs e)
    {
        // IsFavorite is flipped locally only after the command has completed, so the icon changes
        // once per finished toggle.
        await ToggleFavoriteStoreCommand.ExecuteAsync(Location);
        Location.IsFavorite = !Location.IsFavorite;
    }

    private void _borderButton_Tapped(object? sender, TappedEventArgs e)
    {
    }
}
