using Microsoft.Maui.Controls.Maps;
using MITAREL.Core.Abstractions;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Models;
using SolbeLio.Maui.StoresModule.Components;

namespace SolbeLio.Maui.OrderingModule.Components.OrderConfig;

/// <summary>
/// The store chosen in the order configuration on a map: the stores map (CustomMap) with one pin
/// (CustomPin) at the store, centred on it. Each new store replaces the pin and moves the map.
/// </summary>
public class SelectedLocationMapComponent : ContentView
{
    public static readonly BindableProperty SelectedLocationProperty = BindablePropertyExtensions.CreateBindableProperty<SelectedLocationMapComponent, SolbeLioLocationModel?>(
        view => view.SelectedLocation,
        propertyChanged: args => args.View.OnSelectedLocationChanged(args.NewValue));

    private readonly CustomMap _map;

    public SelectedLocationMapComponent()
    {
        _map = new CustomMap();
        Content = _map;
    }

    public SolbeLioLocationModel? SelectedLocation
    {
        get => (SolbeLioLocationModel?)GetValue(SelectedLocationProperty);
        set => SetValue(SelectedLocationProperty, value);
    }

    private void OnSelectedLocationChanged(SolbeLioLocationModel? location)
    {
        // No store leaves the map as it was; the component is hidden then.
        if (location is null)
        {
            return;
        }

        var position = new Location(location.Position.Latitude, location.Position.Longitude);
        var pin = new CustomPin
        {
            Type = PinType.Place,
            Location = position,
            SolbeLioLocation = location,
            Name = location.FriendlyName,
            Label = location.FriendlyName ?? string.Empty
        };

        MitarelCoreStatics.AsyncHelper.FireTaskAndForget(async () =>
        {
            await _map.UpdatePinsAsync([pin]);
            await _map.MoveToRegionAsync(position);
        });
    }
}
