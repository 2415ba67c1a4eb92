/*
 * Google Maps ready callback that applies the map style from a raw resource, hides the built-in
 * compass, location, zoom and toolbar controls, and hands marker clicks to the owning
 * CustomMapHandler.
 */
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Resource = _Microsoft.Android.Resource.Designer.Resource;

namespace SolbeLio.Maui.MauiHandlers;

public class MapCallbackHandler : Java.Lang.Object, IOnMapReadyCallback
{
    private readonly CustomMapHandler _mapHandler;

    public MapCallbackHandler(CustomMapHandler mapHandler)
    {
        _mapHandler = mapHandler;
    }

    public void OnMapReady(GoogleMap googleMap)
    {
        googleMap.SetMapStyle(MapStyleOptions.LoadRawResourceStyle(Android.App.Application.Context,
            Resource.Raw.MapStyle));

        googleMap.UiSettings.CompassEnabled = false;
        googleMap.UiSettings.MyLocationButtonEnabled = false;
        googleMap.UiSettings.ZoomControlsEnabled = false;
        googleMap.SetPadding(10, 10, 10, (int)_mapHandler.CustomMapView.MapLogoBottomPadding);
        googleMap.UiSettings.MapToolbarEnabled = false;
        
        googleMap.MarkerClick += _mapHandler.MarkerClick;

        // Raised last, so the view is notified only after styling, padding and the marker handler
        // are in place.
        _mapHandler.CustomMapView.SendMapReady();
    }
}
